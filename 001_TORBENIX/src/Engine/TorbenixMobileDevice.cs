using UnityEngine;

namespace TORBENIX.Engine
{
	/// <summary>
	/// Base of the phone back ends, whose native renderer draws the distorted image from the two
	/// eye textures: it gets the screen size, the profile values and the textures' ids.
	/// </summary>
	public abstract class TorbenixMobileDevice : TorbenixBaseDevice
	{
		protected int lastLeftId = -1;
		protected int lastRightId = -1;
		RenderTexture leftTexture, rightTexture;

		public abstract void InitRenderMobile();

		public abstract void SetRenderDataMobile(float[] array);

		public abstract void SetTextureIdMobile();

		public override bool SupportsNativeDistortionCorrection() {
			return true;
		}

		protected DisplayMetrics GetDisplayMetrics() {
			DisplayMetrics dm = new DisplayMetrics();
			dm.width = Screen.width;
			dm.height = Screen.height;
			return dm;
		}

		protected void InitRenderEvent() {
			InitRenderMobile();
		}

		/// <summary>
		/// The profile is read again, the eyes worked out from it, and the values handed to the
		/// native renderer.
		/// </summary>
		public override void UpdateScreenData() {
			ReadConfigInfo();
			ComputeEyesFromProfile();
			SetRenderDataMobile(Info.datas);
		}

		/// <summary>
		/// One texture per eye, half the screen wide, scaled by the manager's StereoScreenScale.
		/// </summary>
		public override RenderTexture[] CreateStereoScreen() {
			float scale = TorbenixManager.SDK.StereoScreenScale;
			int width = (int)(Info.screen.width / 2 * scale);
			int height = (int)(Info.screen.height * scale);
			return new RenderTexture[] { new RenderTexture(width, height, 24), new RenderTexture(width, height, 24) };
		}

		public override void SetStereoScreen(RenderTexture leftRenderTexture, RenderTexture rightRenderTexture) {
			leftTexture = leftRenderTexture;
			rightTexture = rightRenderTexture;
		}

		/// <summary>
		/// Hands the eye textures' ids to the native renderer when they have changed.
		/// </summary>
		protected void CheckTextureId() {
			if (leftTexture == null || rightTexture == null)
				return;
			int leftId = (int)leftTexture.GetNativeTexturePtr();
			int rightId = (int)rightTexture.GetNativeTexturePtr();
			if (leftId != lastLeftId || rightId != lastRightId) {
				lastLeftId = leftId;
				lastRightId = rightId;
				SetTextureIdMobile();
			}
		}
	}

	public struct DisplayMetrics
	{
		public int width, height;
	}
}
