using UnityEngine;
using System.Collections.Generic;

namespace AppStoreProject
{
    public enum TimerID
    {
        TIMER_ID_BACK,
        TIMER_ID_GAME_INFO,
        TIMER_ID_OPEN_GAME_PANEL,
        TIMER_ID_FPS_TOO_LOW,
        TIMER_ID_NO_NETWORK_TIPS
    }

    /// <summary>
    /// Named timers driven by Update in steps of the resolution given to StartTimer. A timer ticks
    /// count times at its interval and its last tick also calls the over callback.
    /// </summary>
    public class MTimerManager : SingletonMonoBehaviour<MTimerManager>
    {
        class MTimer
        {
            public TimerID id;
            public int count;
            public int ticks;
            public float interval;
            public int steps;
            public bool paused;
            public TimerCallBack onTick;
            public TimerOverCall onOver;
        }

        private Dictionary<TimerID, MTimer> timers = new Dictionary<TimerID, MTimer>();
        private bool running = false;
        private float resolution = 0.1f;
        private float stepTime = 0;

        public override void Initialize()
        {
        }

        /// <summary>
        /// An id already in use is replaced, so the old timer never fires again.
        /// </summary>
        public void CreateTimer(TimerID id, int count, float intervalSec, TimerCallBack onTick, TimerOverCall onOver)
        {
            MTimer timer = new MTimer();
            timer.id = id;
            timer.count = count;
            timer.interval = intervalSec;
            timer.onTick = onTick;
            timer.onOver = onOver;
            timers[id] = timer;
        }

        public void DelTimer(TimerID id)
        {
            timers.Remove(id);
        }

        public void StartTimer(float resolutionSec)
        {
            resolution = resolutionSec;
            running = true;
        }

        public void StopTimer()
        {
            running = false;
        }

        public void StopTimer(TimerID id)
        {
            MTimer timer;
            if (timers.TryGetValue(id, out timer))
            {
                timer.paused = true;
            }
        }

        public void ResumeTimer(TimerID id)
        {
            MTimer timer;
            if (timers.TryGetValue(id, out timer))
            {
                timer.paused = false;
            }
        }

        void Update()
        {
            if (!running)
            {
                return;
            }
            stepTime += Time.deltaTime;
            while (running && stepTime >= resolution)
            {
                stepTime -= resolution;
                Step();
            }
        }

        /// <summary>
        /// Callbacks may create or delete timers, so a snapshot is walked and a timer that was
        /// deleted or replaced meanwhile is skipped.
        /// </summary>
        private void Step()
        {
            List<MTimer> list = new List<MTimer>(timers.Values);
            for (int i = 0; i < list.Count; i++)
            {
                MTimer timer = list[i];
                MTimer cur;
                if (timer.paused || !timers.TryGetValue(timer.id, out cur) || cur != timer)
                {
                    continue;
                }
                timer.steps++;
                if (timer.steps < (int)(timer.interval / resolution + 0.5f))
                {
                    continue;
                }
                timer.steps = 0;
                timer.ticks++;
                bool last = timer.ticks >= timer.count;
                if (last)
                {
                    timers.Remove(timer.id);
                }
                if (timer.onTick != null)
                {
                    timer.onTick(timer.interval);
                }
                if (last && timer.onOver != null)
                {
                    timer.onOver(timer.interval);
                }
            }
        }
    }
}
