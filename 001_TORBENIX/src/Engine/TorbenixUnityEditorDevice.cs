/*
 * Stands in for a headset when running in the Unity Editor, with no native renderer. The stereo
 * screen methods do nothing, and CreateStereoScreen returns null. Init builds the config from a
 * fixed table plus a size derived from the screen dpi. UpdateState uses the Unity Remote gyroscope
 * once it is active and remote input is turned on. Otherwise the mouse steers: Alt turns yaw and
 * pitch, and Ctrl turns roll. A left click sets touchPressed and Escape sets backButtonPressed,
 * and both are overwritten on every frame.
 */
using UnityEngine;
using TORBENIX;

namespace TORBENIX.Engine
{
    public class TorbenixUnityEditorDevice : TorbenixBaseDevice
    {
        /// <summary>
        /// These are degrees. Yaw wraps into (-180, 180], while pitch and roll are clamped to ±85.
        /// </summary>
        private float mouseX;
        private float mouseY;
        private float mouseZ;

        public override void Init()
        {
            Input.gyro.enabled = true;

            Info = new TorbenixConfigInfo();
            // 0.0254 m per inch divided by dpi gives meters per pixel, and times 100 gives
            // centimeters. At 96 dpi this is about 0.02646. If Screen.dpi is 0, the float division
            // gives infinity.
            float ratio = 0.0254f / Screen.dpi * 100;
            float[] datas = new float[]{
                6.2f, 4, 3.525f, 45, 45, 45, 45, 0.01117f, 0.002762f, 0.0112f, 0.002814f, 0.0125f, 0.00294f, 0, 0, 0, 0
            };
            // The same per-pixel size goes into both slots 13 and 14.
            datas[13] = ratio;
            datas[14] = ratio;
            datas[15] = Screen.width;
            datas[16] = Screen.height;
            Info.SetDatas(datas);
        }

        public override void SetStereoScreen(RenderTexture leftRenderTexture, RenderTexture rightRenderTexture)
        {

        }

        public override void SetDistortionCorrectionEnabled(bool enabled)
        {

        }

        public override RenderTexture[] CreateStereoScreen()
        {
            return null;
        }

        /// <summary>
        /// Nothing in this class reassigns it, so the multiplication in UpdateState leaves the gyro
        /// attitude unchanged.
        /// </summary>
        Quaternion initialRotation = Quaternion.identity;



        bool remoteCommunicating;
        /// <summary>
        /// Once this turns true it stays true. The test is on the squared rotation rate, so the
        /// rate must be above about 0.224 rad/s.
        /// </summary>
        bool RemoteCommunicating
        {
            get
            {
                if (!remoteCommunicating)
                {
                    // When the user connects, they will usually send a noop event first to make sure that
                    // the connection is established. It is, however, also possible that some overlap
                    // with old input will be received first. For this reason we will not look at simple
                    // connection events, but rather more complex events which we would prefer not to get
                    // accidentally.
                    remoteCommunicating = Vector3.Dot(Input.gyro.rotationRate, Input.gyro.rotationRate) > 0.05;
                }

                return remoteCommunicating;
            }
        }

        public override void UpdateState()
        {
            Quaternion newOrientation;
            if (TorbenixManager.SDK.UseUnityRemoteInput && RemoteCommunicating)
            {
                var orientation = Input.gyro.attitude * initialRotation;
                // Negates z and w, then tilts the result 90° about the x axis to get the head
                // orientation.
                orientation = new Quaternion(orientation.x, orientation.y, -orientation.z, -orientation.w);
                newOrientation = Quaternion.Euler(90f, 0f, 0f) * orientation;
            }
            else
            {
                bool orient = false;
                // allow the user to look around using the mouse while holding Alt or Ctrl
                if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
                {
                    mouseX += Input.GetAxis("Mouse X") * 5f;
                    if (mouseX <= -180f)
                        mouseX += 360f;
                    else if (mouseX > 180f)
                        mouseX -= 360f;

                    mouseY -= Input.GetAxis("Mouse Y") * 2.4f;
                    mouseY = Mathf.Clamp(mouseY, -85f, 85f);
                }
                else
                if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                {
                    orient = true;
                    mouseZ += Input.GetAxis("Mouse X") * 5f;
                    mouseZ = Mathf.Clamp(mouseZ, -85f, 85f);
                }

                if (!orient && TorbenixManager.SDK.autoUntiltHead)
                {
                    // The blend factor adapts to frame time. At 0.016 s it is about 0.138, so roll
                    // moves about 14% of the way back to zero each frame while Ctrl is not held.
                    mouseZ = Mathf.Lerp(mouseZ, 0f, Time.deltaTime / (Time.deltaTime + 0.1f));
                }
                // Euler takes pitch, yaw and roll, in that order.
                newOrientation = Quaternion.Euler(mouseY, mouseX, mouseZ);
            }

            headPose.Orientation = newOrientation;

            // Update remote
            touchPressed = Input.GetMouseButtonDown(0);
            // GetKeyUp is true only on the frame the key is released, so the flag lasts a single
            // frame.
            backButtonPressed = Input.GetKeyUp(KeyCode.Escape);
        }

        public override void PostRender()
        {
 
        }

        public override void UpdateScreenData()
        {
            ComputeEyesFromProfile ();
            // Marks the config as changed after the eyes are recomputed from the profile.
            configinfoChanged = true;
            TorbenixLog.Log("UpdateScreenData");
        }

        public override void Recenter()
        {
        }

        static readonly Vector3 neckOffset = new Vector3(0, 0.075f, 0.08f);
    }
}
