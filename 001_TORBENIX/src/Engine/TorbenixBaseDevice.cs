using UnityEngine;

namespace TORBENIX.Engine
{
	/// <summary>
	/// Base of the device back ends: holds the head pose, the per-eye projection and viewport
	/// worked out from Info, and the one-shot event flags the manager reads each frame.
	/// </summary>
	public abstract class TorbenixBaseDevice
	{
		public TorbenixConfigInfo Info { get; protected set; }

		protected Pose3D headPose = new Pose3D();
		Pose3D eyePose = new Pose3D();
		Matrix4x4 leftEyeProjection, rightEyeProjection;
		TorbenixConfigInfo.EyeViewport leftEyeViewport, rightEyeViewport;

		public bool configinfoChanged, backButtonPressed, isConnected, touchPressed;
		public bool touchMoveUp, touchMoveDown, touchMoveForward, touchMoveBackward;
		public bool logicSwitchTrue, logicSwitchFalse;

		/// <summary>
		/// Picks the back end for the platform the app runs on; any other platform gets the
		/// editor device.
		/// </summary>
		public static TorbenixBaseDevice GetDevice() {
			if (Application.platform == RuntimePlatform.Android)
				return new TorbenixAndroidDevice();
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				return new TorbenixIOSDevice();
			return new TorbenixUnityEditorDevice();
		}

		public abstract void Init();

		public abstract void UpdateState();

		public abstract void UpdateScreenData();

		public virtual void Destroy() {
		}

		public virtual bool SupportsNativeDistortionCorrection() {
			return false;
		}

		public virtual void SetDistortionCorrectionEnabled(bool enabled) {
		}

		public virtual RenderTexture[] CreateStereoScreen() {
			return null;
		}

		public virtual void SetStereoScreen(RenderTexture leftRenderTexture, RenderTexture rightRenderTexture) {
		}

		public virtual void PostRender() {
		}

		public virtual void Recenter() {
		}

		public virtual void ReadConfigInfo() {
		}

		public Pose3D GetHeadPose() {
			return headPose;
		}

		/// <summary>
		/// The eyes turn with the head, so an eye's orientation relative to it is the identity.
		/// </summary>
		public Pose3D GetEyePose(TorbenixManager.Eye eye) {
			return eyePose;
		}

		public Matrix4x4 GetProjection(TorbenixManager.Eye eye) {
			return eye == TorbenixManager.Eye.Left ? leftEyeProjection : rightEyeProjection;
		}

		public TorbenixConfigInfo.EyeViewport GetViewport(TorbenixManager.Eye eye) {
			return eye == TorbenixManager.Eye.Left ? leftEyeViewport : rightEyeViewport;
		}

		/// <summary>
		/// Each eye looks through its lens with the outer, inner, upper and lower field of view of
		/// Info and gets its half of the screen, the left eye the left half.
		/// </summary>
		protected void ComputeEyesFromProfile() {
			TorbenixConfigInfo.MaxFOV fov = Info.device.maxFOV;
			leftEyeProjection = MakeProjection(fov.outer, fov.inner, fov.upper, fov.lower);
			rightEyeProjection = MakeProjection(fov.inner, fov.outer, fov.upper, fov.lower);

			leftEyeViewport = new TorbenixConfigInfo.EyeViewport(0, 0, Info.screen.width / 2, Info.screen.height);
			rightEyeViewport = new TorbenixConfigInfo.EyeViewport(Info.screen.width / 2, 0, Info.screen.width / 2, Info.screen.height);
		}

		/// <summary>
		/// Off-centre perspective from the angles (degrees) left, right, up and down of the view
		/// axis, with Unity's default clip planes 0.3 and 1000.
		/// </summary>
		static Matrix4x4 MakeProjection(float left, float right, float up, float down) {
			const float near = 0.3f;
			const float far = 1000f;
			float l = -Mathf.Tan(left * Mathf.Deg2Rad) * near;
			float r = Mathf.Tan(right * Mathf.Deg2Rad) * near;
			float t = Mathf.Tan(up * Mathf.Deg2Rad) * near;
			float b = -Mathf.Tan(down * Mathf.Deg2Rad) * near;
			Matrix4x4 m = Matrix4x4.zero;
			m[0, 0] = 2 * near / (r - l);
			m[0, 2] = (r + l) / (r - l);
			m[1, 1] = 2 * near / (t - b);
			m[1, 2] = (t + b) / (t - b);
			m[2, 2] = -(far + near) / (far - near);
			m[2, 3] = -2 * far * near / (far - near);
			m[3, 2] = -1;
			return m;
		}
	}

	/// <summary>
	/// Orientation of the head or an eye; the device writes it, the SDK's users read it.
	/// </summary>
	public class Pose3D
	{
		public Quaternion Orientation { get; set; }

		public Pose3D() {
			Orientation = Quaternion.identity;
		}
	}
}
