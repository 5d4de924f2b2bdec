// Plain stand-in for the Unity player loop and the host side: frames, keys, UnitySendMessage, reset, hierarchy print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        public static List<string> Logs = new List<string>();
        public static RuntimePlatform Platform = RuntimePlatform.LinuxEditor;
        static string s_PersistentDataPath;
        static string s_ResourcesPath;

        // While set, new GameObjects are assets (views loaded by Resources): outside the scene, no lifecycle.
        internal static bool LoadingAsset;
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> pendingDestroy = new List<Object>();
        static List<KeyCode> s_Presses = new List<KeyCode>();
        static List<KeyCode> s_Releases = new List<KeyCode>();

        static partial void ResetUi();
        static partial void ResetIo();

        // Defaults to a folder of this process under the system temp folder, emptied by Reset.
        public static string PersistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "dvrplayer-data-" + Environment.ProcessId);
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        // The 002_dvrplayer/Resources folder above the current directory or this source file.
        internal static string ResourcesPath
        {
            get
            {
                if (s_ResourcesPath == null)
                    s_ResourcesPath = FindResources(Directory.GetCurrentDirectory()) ?? FindResources(SourceFolder());
                return s_ResourcesPath;
            }
        }

        static string SourceFolder([CallerFilePath] string path = null)
        {
            return Path.GetDirectoryName(path);
        }

        static string FindResources(string dir)
        {
            for (; dir != null; dir = Path.GetDirectoryName(dir))
            {
                string candidate = Path.Combine(dir, "002_dvrplayer", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }

        public static void Reset()
        {
            foreach (GameObject go in GameObject.all)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.components) c.m_Destroyed = true;
            }
            GameObject.all.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            Coroutine.running.Clear();
            s_Presses.Clear();
            s_Releases.Clear();
            Time.Reset();
            Input.Reset();
            Logs.Clear();
            Platform = RuntimePlatform.LinuxEditor;
            LoadingAsset = false;
            if (s_PersistentDataPath != null && s_PersistentDataPath.Contains("dvrplayer-data-") && Directory.Exists(s_PersistentDataPath))
                Directory.Delete(s_PersistentDataPath, true);
            s_PersistentDataPath = null;
            ResetUi();
            ResetIo();
        }

        public static void Press(KeyCode key)
        {
            s_Presses.Add(key);
        }

        public static void Release(KeyCode key)
        {
            s_Releases.Add(key);
        }

        public static void PressMouse(int button)
        {
            Press(KeyCode.Mouse0 + button);
        }

        public static void Frames(int n, float dt = 1f / 60f)
        {
            for (int i = 0; i < n; i++) Frame(dt);
        }

        public static void Wait(float seconds, float dt = 1f / 60f)
        {
            Frames((int)Math.Ceiling(seconds / dt - 1e-4), dt);
        }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.s_FrameCount++;
            Time.s_Realtime += dt;
            Time.s_DeltaTime = dt * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;
            Input.down.Clear();
            Input.up.Clear();
            foreach (KeyCode k in s_Presses)
                if (Input.held.Add(k)) Input.down.Add(k);
            foreach (KeyCode k in s_Releases)
                if (Input.held.Remove(k)) Input.up.Add(k);
            s_Presses.Clear();
            s_Releases.Clear();

            StartNew();
            float delta = Time.s_DeltaTime;
            Time.s_DeltaTime = Time.fixedDeltaTime;
            // Unlike Unity, where Time.maximumDeltaTime limits how much fixed time one frame can
            // catch up, this stub has no such cap: one long frame runs as many FixedUpdate steps
            // as fit.
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
            }
            Time.s_DeltaTime = delta;
            StartNew();
            Send("Update");
            Coroutine.Resume(false);
            StartNew();
            Send("LateUpdate");
            RenderCameras();
            // OnGUI runs once a frame in this stub, while Unity calls it at least twice a frame,
            // for layout and repaint, and again for each input event.
            Send("OnGUI");
            Coroutine.Resume(true);

            // Unity destroys these objects before rendering. Here they are destroyed only after
            // OnGUI and the end-of-frame coroutines, so an object passed to Destroy during Update
            // still gets that frame's camera messages and OnGUI.
            Object[] doomed = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object obj in doomed) Object.DestroyImmediate(obj);
        }

        // Those enabled on an active object now; each call checks again, as an earlier one may change them.
        static List<MonoBehaviour> Running()
        {
            behaviours.RemoveAll(b => b.m_Destroyed);
            return behaviours.FindAll(b => b.m_OnEnableCalled);
        }

        static void StartNew()
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.m_Started || !mb.m_OnEnableCalled || mb.m_Destroyed) continue;
                mb.m_Started = true;
                mb.Call("Start");
            }
        }

        static void Send(string method)
        {
            foreach (MonoBehaviour mb in Running())
                if (mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed) mb.Call(method);
        }

        // Camera messages, once per enabled camera on an active object, in depth order, with Camera.current set.
        static void RenderCameras()
        {
            List<Camera> cameras = new List<Camera>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                Camera cam = go.GetComponent<Camera>();
                if (cam != null && cam.enabled && go.activeInHierarchy) cameras.Add(cam);
            }
            cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
            foreach (Camera cam in cameras)
            {
                if (cam.m_Destroyed) continue;
                Camera.current = cam;
                foreach (Component c in cam.gameObject.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_OnEnableCalled) mb.Call("OnPreCull");
                }
                Send("OnRenderObject");
            }
            Camera.current = null;
        }

        // UnitySendMessage of the Android app: the named object gets the method with the payload.
        public static void SendMessage(string objectName, string method, string payload)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null)
            {
                Debug.LogError("SendMessage: object " + objectName + " not found!");
                return;
            }
            go.SendMessage(method, payload, SendMessageOptions.RequireReceiver);
        }

        // The active hierarchy (under path, or all roots), one object a line with its components and Text values.
        public static string Show(string path = null)
        {
            StringBuilder sb = new StringBuilder();
            if (path != null)
            {
                GameObject go = GameObject.Find(path);
                if (go != null) Show(go.transform, 0, sb);
            }
            else
            {
                foreach (GameObject go in GameObject.all.ToArray())
                    if (go.transform.parent == null && go.activeSelf) Show(go.transform, 0, sb);
            }
            Console.Write(sb.ToString());
            return sb.ToString();
        }

        static void Show(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            List<string> names = new List<string>();
            string text = null;
            foreach (Component c in t.gameObject.components)
            {
                if (c is Transform) continue;
                names.Add(c.GetType().Name);
                Text label = c as Text;
                if (label != null) text = label.text;
            }
            if (names.Count > 0) sb.Append(" [").Append(string.Join(", ", names.ToArray())).Append(']');
            if (text != null) sb.Append(" text=\"").Append(text.Replace("\n", "\\n")).Append('"');
            sb.Append('\n');
            foreach (Transform child in t.children)
                if (child.gameObject.activeSelf) Show(child, depth + 1, sb);
        }
    }
}
