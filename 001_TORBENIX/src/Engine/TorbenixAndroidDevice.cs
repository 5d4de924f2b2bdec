/*
 * Runs the headset on Android. Init creates an empty TorbenixConfigInfo, starts AndroidEvent,
 * sends the display size to the native TorbenixRenderer library and then calls InitRenderEvent, so
 * Info must exist before ReadConfigInfo can fill it. Each UpdateState copies the sensor quaternion
 * into headPose, turns queued integer event codes into input flags and then calls CheckTextureId.
 * The render hooks pass SDK settings, float arrays and the last texture ids to the native library.
 * ProcessEvents locks eventQueue while it empties it, so code that fills the queue through
 * EventQueue must lock the same object.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using TORBENIX;
using TORBENIX.SystemEvents;

namespace TORBENIX.Engine
{
    public class TorbenixAndroidDevice : TorbenixMobileDevice
    {
 
        /// <summary>
        /// All four native imports below bind to this one library name.
        /// </summary>
        protected const string dllName = "TorbenixRenderer";
        #region Private
 
 
        [DllImport(dllName)]
        private static extern void SetScreenParams(int width, int height);
 
        [DllImport(dllName)]
        private static extern void InitRender(int isAberration,int isReverse,int isVignette,int glVersion);
 
        [DllImport(dllName)]
        private static extern void SetRenderData(float[] array,int len);
 
        [DllImport(dllName)]
        private static extern void SetTextureId(int leftTextureId, int rightTextureId);
 
        /// <summary>
        /// Holds event codes that have not been handled yet, oldest first. ProcessEvents empties it
        /// once per UpdateState.
        /// </summary>
        private Queue<int> eventQueue = new Queue<int>();
        /// <summary>
        /// A scratch buffer reused on every frame. It starts with 4 slots and only ever grows: if 6
        /// codes are queued it is replaced by an int[6] and stays that size.
        /// </summary>
        private int[] events = new int[4];
        protected AndroidJavaObject androidActivity;
 
        /// <summary>
        /// Returns the live queue, not a copy, so writers must lock it as ProcessEvents does.
        /// </summary>
        public Queue<int> EventQueue
        {
            get
            {
                return eventQueue;
            }
        }
 
        public override void Init()
        {
            Info = new TorbenixConfigInfo();
            AndroidEvent.Init();
            DisplayMetrics dm = GetDisplayMetrics();
            SetScreenParams(dm.width, dm.height);
            InitRenderEvent();
        }
 
        public override void ReadConfigInfo()
        {
            float[] datas = AndroidEvent.GetTorbenixConfigInfo();
            // Info is only updated when exactly 17 values arrive. Any other length keeps the
            // values from a new TorbenixConfigInfo.
            if (datas.Length == 17)
            {
                TorbenixLog.LogError("data ************"+datas[0]+","+datas[15]);
                // If Init has not run yet, Info is null and this call throws.
                Info.SetDatas(datas);
            }
        }
 
        public override void UpdateState()
        {
         
            headPose.Orientation = AndroidEvent.GetSensorQuaternion();
            ProcessEvents();
            CheckTextureId();
        }
 
        public override void InitRenderMobile()
        {
            InitRender(TorbenixSdkConfig.isAberration, TorbenixSdkConfig.isReverse, TorbenixSdkConfig.isVignette, TorbenixSdkConfig.openglVersion);
        }
 
        /// <summary>
        /// The whole array is sent, with its length as the count. A null array throws at
        /// array.Length.
        /// </summary>
        public override void SetRenderDataMobile(float[] array)
        {
            SetRenderData(array, array.Length);
        }
 
        public override void SetTextureIdMobile()
        {
            SetTextureId(lastLeftId, lastRightId);
        }
 
        public override void Destroy()
        {
            if (androidActivity != null)
            {
                androidActivity.Dispose();
                // The field is set to null so that a second Destroy skips the dispose.
                androidActivity = null;
            }
            base.Destroy();
        }
 
        protected virtual void ConnectToActivity()
        {
            try
            {
                // The using block disposes only the UnityPlayer class handle. The activity
                // reference it returns is kept in androidActivity until Destroy.
                using (var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    androidActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }
            catch (AndroidJavaException ex)
            {
                // If the call fails, the field stays null, so Destroy has nothing to dispose.
                androidActivity = null;
                TorbenixLog.LogError("Exception while connecting to the Activity: " + ex);
            }
        }
 
        protected virtual void ProcessEvents()
        {
            int count = 0;
            // The lock is held only long enough to copy and clear the queue, and the early return
            // also releases it. The codes are then handled outside the lock, so writers are not
            // blocked by the switch.
            lock (eventQueue)
            {
                count = eventQueue.Count;
 
                if (count == 0)
                    return;
 
                if (count > events.Length)
                    events = new int[count];
 
                // Copies in queue order from index 0. Only the first count slots are valid, and
                // slots after them may hold older codes, which the loop ignores.
                eventQueue.CopyTo(events, 0);
                eventQueue.Clear();
            }
 
            for (var i = 0; i < count; ++i)
            {
                TorbenixLog.LogError("code ****"+events[i]);
                var type = events[i];
                // Codes in the first group and any code not listed have no effect. This method
                // only sets flags to true and never resets them.
                switch (type)
                {
                    case 10:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    case 30:
                        break;
                    case 11:
                        backButtonPressed = true;
                        break;
                    case 31:
                        isConnected = true;
                        break;
                    case 21:
                        touchPressed = true;
                        break;
                    case 24:
                        touchMoveForward = true;
                        break;
                    case 25:
                        touchMoveBackward = true;
                        break;
                    case 23:
                        touchMoveDown = true;
                        break;
                    case 22:
                        touchMoveUp = true;
                        break;
                    case 41:
                        logicSwitchTrue = true;
                        break;
                    case 42:
                        logicSwitchFalse = true;
                        break;
                }
            }
        }
 
        #endregion
    }
}
