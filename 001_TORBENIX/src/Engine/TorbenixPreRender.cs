/*
 * Sets up a camera that draws first (depth -100), clears to black and renders no layers, so each
 * frame starts cleared before the eye cameras draw. Before every cull it updates the SDK state and
 * makes sure both eye render textures have been created.
 */
using UnityEngine;

namespace TORBENIX.Engine
{
	[RequireComponent(typeof (Camera))]
	public class TorbenixPreRender : MonoBehaviour {
		public Camera camera { get; private set; }

		private void Awake() {
			camera = GetComponent<Camera>();
			Reset();
		}

		private void Reset() {
			camera = GetComponent<Camera>();
			camera.clearFlags = CameraClearFlags.SolidColor;
			camera.backgroundColor = Color.black;
			camera.cullingMask = 0;
			camera.useOcclusionCulling = false;
			camera.depth = -100;
		}

		private void OnPreCull() {
			TorbenixManager.SDK.UpdateState();

			if(TorbenixManager.SDK.ConfiginfoChanged) {
				SetShaderGlobals();
			}

			camera.clearFlags = CameraClearFlags.SolidColor;
			RenderTexture[] rt = TorbenixManager.SDK.StereoScreen;
			if (rt != null && rt.Length == 2) {
				if (!rt[0].IsCreated()) rt[0].Create();
				if (!rt[1].IsCreated()) rt[1].Create();
			}
		}

		private void SetShaderGlobals() {
		}
	}
}
