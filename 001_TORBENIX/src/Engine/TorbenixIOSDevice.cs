/*
 * Runs the headset on iOS, with native functions linked into the app binary through "__Internal".
 * Init sets the frame rate to 60, turns on the gyroscope and gives the native renderer the display
 * size. ReadConfigInfo asks native code for 17 values and uses built-in defaults if that fails.
 * Each UpdateState reads the orientation from native code but handles no events, so this class
 * sets no input flags.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace TORBENIX.Engine
{
    public class TorbenixIOSDevice : TorbenixMobileDevice
    {
        #region Private
        const string dllName = "__Internal";

        [DllImport(dllName)]
        private static extern void SetScreenParams(int width, int height);

        [DllImport(dllName)]
        private static extern void InitRender(int isAberration, int isReverse, int isVignette, int glVersion);

        [DllImport(dllName)]
        private static extern void SetRenderData(float[] array, int len);

        [DllImport(dllName)]
        private static extern void SetTextureId(int leftTextureId, int rightTextureId);

        [DllImport(dllName)]
        private static extern void GetIOSOrientation(float[] datas);

        /// <summary>
        /// Fills the array that the caller passes in. A return value of 1 counts as success.
        /// </summary>
        [DllImport(dllName)]
        private static extern int GetIOSInfoData(float[] datas);

        public override void Init()
        {
            Application.targetFrameRate = 60;
            Input.gyro.enabled = true;
            Info = new TorbenixConfigInfo();
            DisplayMetrics dm = GetDisplayMetrics();
            SetScreenParams(dm.width, dm.height);
            InitRenderEvent();
        }

        public override void ReadConfigInfo()
        {
            var datas = new float[17];
            var ret = GetIOSInfoData(datas);
            // Any other return value throws away whatever was written and uses the fixed table
            // below instead. Slot 2 gets 6.0 / 2 = 3.0, slots 13 and 14 get the two local values,
            // and slots 15 and 16 get the current screen size in pixels.
            if (ret != 1)
            {
                float maxFovMeter = 10.8f;
                float screenDistanceMeter = 6.0f;
                datas = new float[] { 6.2f, 4, screenDistanceMeter / 2, 45, 45, 45, 45, 0.01117f, 0.002762f, 0.0112f, 0.002814f, 0.0125f, 0.00294f, 0, 0, 0, 0 };
                datas[13] = maxFovMeter;
                datas[14] = screenDistanceMeter;
                datas[15] = Screen.width;
                datas[16] = Screen.height;
            }

            Info.SetDatas(datas);
        }

        public override void UpdateState()
        {
            // A new array is made on every frame. The native values are read in x, y, z, w order.
            var array = new float[4];
            GetIOSOrientation(array);
            headPose.Orientation = new Quaternion(array[0], array[1], array[2], array[3]);
            CheckTextureId();
        }

        public override void InitRenderMobile()
        {
            InitRender(TorbenixSdkConfig.isAberration, TorbenixSdkConfig.isReverse, TorbenixSdkConfig.isVignette, TorbenixSdkConfig.openglVersion);
        }

        public override void SetRenderDataMobile(float[] array)
        {
            SetRenderData(array, array.Length);
        }

        public override void SetTextureIdMobile()
        {
            SetTextureId(lastLeftId, lastRightId);
        }
        #endregion
    }
}
