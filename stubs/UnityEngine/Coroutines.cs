// Plain stand-in for Unity's coroutines: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unlike Unity's, this class is no IEnumerator; Ready polls keepWaiting directly, starting the
    /// frame after the yield.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static List<Coroutine> running = new List<Coroutine>();

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        object m_Wait;
        int m_WaitFrame;
        float m_WaitUntil;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_Routine = routine;
            c.m_MethodName = methodName;
            owner.m_Coroutines.Add(c);
            running.Add(c);
            c.Step();
            return c;
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Coroutines.Remove(this);
            running.Remove(this);
        }

        // Runs the routine to its next yield and notes what it waits for.
        void Step()
        {
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (m_Done) return;
            if (!more)
            {
                // A coroutine waiting on this one goes on in the same frame.
                Stop();
                foreach (Coroutine c in running.ToArray())
                    if (c.m_Wait == this && !c.m_Done) c.Step();
                return;
            }
            m_Wait = m_Routine.Current;
            m_WaitFrame = Time.frameCount;
            WaitForSeconds ws = m_Wait as WaitForSeconds;
            if (ws != null) m_WaitUntil = Time.time + ws.m_Seconds;
            IEnumerator nested = m_Wait as IEnumerator;
            if (nested != null) m_Wait = Start(m_Owner, nested, null);
        }

        bool Ready(bool endOfFrame)
        {
            if (m_Wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            Coroutine c = m_Wait as Coroutine;
            if (c != null) return c.m_Done;
            if (Time.frameCount <= m_WaitFrame) return false;
            if (m_Wait is WaitForSeconds) return Time.time >= m_WaitUntil;
            CustomYieldInstruction custom = m_Wait as CustomYieldInstruction;
            if (custom != null) return !custom.keepWaiting;
            AsyncOperation op = m_Wait as AsyncOperation;
            return op == null || op.isDone;
        }

        // Resumes every coroutine whose wait is over: after Update, or at the end of the frame.
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy) { c.Stop(); continue; }
                if (c.Ready(endOfFrame)) c.Step();
            }
        }
    }
}
