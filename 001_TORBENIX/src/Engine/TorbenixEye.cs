/*
 * Renders one side of a stereo pair. Each eye camera sits under a TorbenixStereoController, copies
 * that controller's camera, and then replaces its projection, offset and output target with the
 * values the SDK reports for that eye. Start looks up the controller and disables this component
 * if there is none. After that, OnPreCull calls SetupStereo before every cull, which updates the
 * TorbenixManager state and then reapplies UpdateStereoValues. Output goes to one half of the mono
 * camera's target, or to the SDK's own render texture for this eye when native distortion
 * correction is in use.
 */
using TORBENIX;
using UnityEngine;

namespace TORBENIX.Engine
{
	[RequireComponent(typeof(Camera))]
	public class TorbenixEye : MonoBehaviour
	{
		public Camera camera { get; private set; }
		public TorbenixManager.Eye eye;

        /// <summary>
        /// Cached by Start; until then the Controller property searches the parents on each access.
        /// </summary>
        private TorbenixStereoController controller;
        private Camera monoCamera;


        /// <summary>
        /// XOR with the copied culling mask flips each layer in this mask, turning on layers the
        /// mono camera hides and hiding layers it shows.
        /// </summary>
        public LayerMask toggleCullingMask = 0;

        public TorbenixStereoController Controller
        {

            get
            {
                if (transform.parent == null)
                    return null;
                // In the editor outside play mode the search runs on every access, so the result
                // follows the current hierarchy rather than a cached value.
                if ((Application.isEditor && !Application.isPlaying) || (controller == null))
                {
                    // Starting from the parent keeps this object's own components out of the
                    // search.
                    return transform.parent.GetComponentInParent<TorbenixStereoController>();
                }
                return controller;
            }

        }

		public TorbenixHeadTracking Head
        {
			get { return GetComponentInParent<TorbenixHeadTracking>(); }
		}

        private void Awake()
        {
			camera = GetComponent<Camera>();
		}

        private void Start()
        {
            TorbenixStereoController ctrl = Controller;
            if (ctrl == null)
            {
                TorbenixLog.LogError("dvreye must be child of a StereoController.");
                enabled = false;
                return;
            }

            controller = ctrl;
            monoCamera = controller.GetComponent<Camera>();

            UpdateStereoValues();
        }

        private void OnPreCull()
        {
            SetupStereo();
        }

        public void UpdateStereoValues()
        {
            if(TorbenixSdkConfig.TORBENIX_PLATFORM == TorbenixSdkConfig.PLATFORM.TORBENIX_UNITY_DEFAULT ||  TorbenixSdkConfig.TORBENIX_PLATFORM == TorbenixSdkConfig.PLATFORM.TORBENIX_UNITY_IOS)
            {
                camera = GetComponent<Camera>();
                monoCamera = controller.GetComponent<Camera>();
            }
            
            Matrix4x4 projMat = TorbenixManager.SDK.Projection(eye);

            TorbenixConfigInfo config = TorbenixManager.SDK.Info;
            // A lens separation of 6.4 gives 0.064, which puts the left eye at x = -0.032 and the
            // right eye at 0.032; both are also raised by 0.1 and moved forward by 0.1.
            float interpCamera = config.device.lenses.separation / 100;
            Vector3 pos = ((eye == TorbenixManager.Eye.Left) ? -interpCamera / 2 : interpCamera / 2) * Vector3.right
                            + (new Vector3(0, 0.1f, 0.1f));

            // CopyFrom overwrites every camera setting, so the field of view, mask toggle, projection
            // and depth must be set after it.
            camera.CopyFrom(monoCamera);
            if (Application.isEditor)
                camera.fieldOfView = 2 * Mathf.Atan(1 / projMat[1, 1]) * Mathf.Rad2Deg;
            camera.cullingMask ^= toggleCullingMask.value;
            camera.projectionMatrix = projMat;
            camera.depth = monoCamera.depth;
 
            transform.localPosition = pos;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;

            if (TorbenixManager.SDK.DistortionCorrection == TorbenixManager.DistortionCorrectionMethod.None || TorbenixSdkConfig.TORBENIX_PLATFORM == TorbenixSdkConfig.PLATFORM.TORBENIX_UNITY_DEFAULT || !TorbenixManager.SDK.NativeDistortionCorrectionSupported)
            {
                Rect rect = camera.rect;
                Vector2 c = rect.center;
                c.x = Mathf.Lerp(c.x, 0.5f, 0);
                c.y = Mathf.Lerp(c.y, 0.5f, 0);
                rect.center = c;

                // Halves a full-screen viewport into side-by-side eyes. With width 1, SmoothStep
                // gets t = 1 and returns 0.5, x becomes 0.25, and then the factor (0.5 - 0.5) / (1
                // - 0.5) = 0 sets x to 0, so the left eye gets 0 to 0.5 and the right eye 0.5 to
                // 1.
                float targetX = Mathf.SmoothStep(-0.5f, 0.5f, (rect.width + 1) / 2f);
                rect.x += (rect.width - targetX) / 2;
                rect.width = targetX;
                rect.x *= (0.5f - rect.width) / (1 - rect.width);
                if (eye == TorbenixManager.Eye.Right)
                    rect.x += 0.5f;
     
                camera.targetTexture = monoCamera.targetTexture;
                camera.rect = rect;
            }
            else
                camera.targetTexture = (eye == TorbenixManager.Eye.Left) ? TorbenixManager.SDK.StereoScreen[0] : TorbenixManager.SDK.StereoScreen[1];
        }

        private void SetupStereo()
        {
            TorbenixManager.SDK.UpdateState();
            UpdateStereoValues();
        }
	}
}
