using UnityEngine;
using TORBENIX.Engine;

namespace Adapter.Engine
{
    /// <summary>
    /// SDK of the phone rig: the head pose comes from the phone's gyro.
    /// </summary>
    public class AdapterManager : MonoBehaviour
    {
        public enum DistortionCorrectionMethod
        {
            DistortionCorrectionMethod_NONE,
            DistortionCorrectionMethod_GridMesh
        }

        private static AdapterManager sdk = null;

        /// <summary>
        /// Finds the manager in the scene or creates one on a new GameObject.
        /// </summary>
        public static AdapterManager SDK
        {
            get
            {
                if (sdk == null)
                    sdk = GameObject.FindObjectOfType(typeof(AdapterManager)) as AdapterManager;
                if (sdk == null)
                    sdk = new GameObject("AdapterManager").AddComponent<AdapterManager>();
                return sdk;
            }
        }

        public float StereoScreenScale { get; set; }

        DistortionCorrectionMethod distortionCorrection;

        /// <summary>
        /// The rig's eyes are TorbenixEye cameras, so the choice is handed on to the TORBENIX SDK.
        /// </summary>
        public DistortionCorrectionMethod DistortionCorrection
        {
            get { return distortionCorrection; }
            set
            {
                distortionCorrection = value;
                TorbenixManager.SDK.DistortionCorrection = value == DistortionCorrectionMethod.DistortionCorrectionMethod_GridMesh ?
                    TorbenixManager.DistortionCorrectionMethod.Native : TorbenixManager.DistortionCorrectionMethod.None;
            }
        }

        Pose3D headPose = new Pose3D();

        /// <summary>
        /// The gyro attitude turned into Unity's handedness (z and w negated), then tilted 90
        /// degrees about x so that a phone held upright looks forward.
        /// </summary>
        public Pose3D HeadPose
        {
            get
            {
                Quaternion attitude = Input.gyro.attitude;
                headPose.Orientation = Quaternion.Euler(90f, 0f, 0f) * new Quaternion(attitude.x, attitude.y, -attitude.z, -attitude.w);
                return headPose;
            }
        }

        void Awake()
        {
            Input.gyro.enabled = true;
        }
    }

    public static class AdapterSdkConfig
    {
        public enum PLATFORM
        {
            DVRBASECORE
        }

        public static PLATFORM TORBENIX_PLATFORM;
        public static bool isUnity5;
    }
}
