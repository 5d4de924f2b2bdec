/*
 * Sets up an orthographic overlay camera that draws last (depth 100) and renders no layers. Its
 * render callback hands the finished eye textures to the SDK for native distortion correction. On
 * the default platform, OnPreCull widens the orthographic size when the device screen is wider
 * than the window.
 */
using UnityEngine;

namespace TORBENIX.Engine
{
	[RequireComponent(typeof(Camera))]
	public class TorbenixPostRender : MonoBehaviour {
		public Camera camera { get; private set; }

		private void Reset() {
			camera = GetComponent<Camera>();
			camera.clearFlags = CameraClearFlags.Depth;
			camera.backgroundColor = Color.magenta;
			camera.orthographic = true;
			camera.orthographicSize = 0.5f;
			camera.cullingMask = 0;
			camera.useOcclusionCulling = false;
			camera.depth = 100;
		}

		private void Awake() {
			camera = GetComponent<Camera>();
			Reset();
		}

		private void OnPreCull() {
			if(TorbenixSdkConfig.TORBENIX_PLATFORM == TorbenixSdkConfig.PLATFORM.TORBENIX_UNITY_DEFAULT) {
                float scale;
                float screenAspect = (float)Screen.width / Screen.height;
                float sdkAspect = TorbenixManager.SDK.Info.screen.width / TorbenixManager.SDK.Info.screen.height;
                // For example, a device aspect of 2.0 in a 1.5 window gives a scale of 1.33 and a
                // size of 0.667; a device narrower than the window keeps the size at 0.5.
                scale = sdkAspect / screenAspect;
	            camera.orthographicSize = 0.5f * Mathf.Max(1.0f, scale);
       		}
		}

		void OnRenderObject(){
			// OnRenderObject runs for every camera, so only this camera's pass continues.
			if (Camera.current != camera) return;

			TorbenixManager.SDK.UpdateState();
			TorbenixManager.DistortionCorrectionMethod dcmethod = TorbenixManager.SDK.DistortionCorrection;
			RenderTexture[] rt = TorbenixManager.SDK.StereoScreen;

			if (rt == null || rt.Length != 2 || dcmethod == TorbenixManager.DistortionCorrectionMethod.None) 
				return;

			// Alias values such as Hardware are equal to Native, so they also take this path.
			if (dcmethod == TorbenixManager.DistortionCorrectionMethod.Native && TorbenixManager.SDK.NativeDistortionCorrectionSupported) {
					TorbenixManager.SDK.PostRender();
			}

			// Both eye textures are discarded after each pass of this camera, whether or not
			// PostRender ran.
			rt[0].DiscardContents();
			rt[1].DiscardContents();
		}
	}
}
