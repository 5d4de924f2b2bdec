/*
 * Keeps one shared TorbenixManager that owns the platform device and passes its head pose,
 * projections, viewports and configuration to the rendering components. The SDK property finds or
 * creates the instance, and Awake disables any duplicate. UpdateState pulls device state at most
 * once per frame: the first caller refreshes the device and dispatches events, and the
 * end-of-frame coroutine clears the flag after its own call so the next frame can update again.
 * StereoScreen holds the pair of per-eye render textures; the device creates them on demand, and
 * they are passed back to the device and to subscribers whenever they are replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TORBENIX.SystemEvents;

namespace TORBENIX.Engine
{
		public class TorbenixManager : MonoBehaviour
		{

				public delegate void StereoScreenChangeDelegate (RenderTexture[] newStereoScreen);
				/// <summary>
				/// The shared instance returned by SDK, set either by Awake or by the SDK getter.
				/// </summary>
				private static TorbenixManager sdk = null;
				/// <summary>
				/// Seconds that checkTouch requires after one accepted touch move before it lets
				/// another one through.
				/// </summary>
				const float updateInterval = 1.5f;

				
				public enum Eye
				{
						Left = 0,
						Right = 1,
						Center = 2
				}

				public enum DistortionCorrectionMethod
				{
						None = 0,
						 Native = 1,
						/// <summary>
						/// These alias names map onto the same two values, so GridMesh and Hardware
						/// compare equal to Native.
						/// </summary>
						DistortionCorrectionMethod_NONE = None,
						DistortionCorrectionMethod_GridMesh = Native,
						Hardware = Native,
				}
						
				public enum Distortion {
						Distorted = 0,
						Undistorted = 1,
				}

				/// <summary>
				/// Cache for Controler: the controller is looked up again only when Camera.main
				/// changes or the cached controller compares equal to null, which includes a
				/// destroyed one.
				/// </summary>
				static Camera currentMainCamera;
				static TorbenixStereoController currentController;
				
				public static TorbenixManager SDK {
						get {
								// An existing manager in the scene is looked up before a new one
								// is created, so a manager placed in the scene is used first.
								if (TorbenixManager.sdk == null) {
										sdk = GameObject.FindObjectOfType (typeof(TorbenixManager)) as TorbenixManager;
								}
								
								if (sdk == null) {
										TorbenixLog.Log ("Creating dvrmanager object");

										GameObject go = new GameObject ("TorbenixManager");
										sdk = go.AddComponent<TorbenixManager> ();
										go.transform.localPosition = Vector3.zero;
								}

								
								return sdk;
						}
				}

				/// <summary>
				/// Static, so the device outlives any single manager instance; InitDevice destroys
				/// the previous device before replacing it.
				/// </summary>
				static TorbenixBaseDevice device;
				[HideInInspector]
				public bool UseUnityRemoteInput = false;

			  public TorbenixBaseDevice GetDevice()
				{
					return device;
				}

				public bool NativeDistortionCorrectionSupported { get; private set; }
			
				public static TorbenixStereoController Controler {
						get {
								Camera cam = Camera.main;
								if (cam != currentMainCamera || currentController == null) {
										currentMainCamera = cam;
										currentController = (cam == null) ? null : cam.GetComponent<TorbenixStereoController> ();
								}
								return currentController;
						}
				}

				private void Awake ()
				{
						// The first instance to wake becomes the singleton; any later instance
						// disables itself and skips all of the setup below.
						if (sdk == null)
								sdk = this;
						
						if (sdk != this) {
								enabled = false;
								return;
						}

						// Don't let screen sleep
						Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
						InitDevice ();
                 
                        // Drops any textures held from before, so the StereoScreen getter asks the
                        // device for a new pair on its next use.
                        StereoScreen = null;
					  	ZeroQuaternion = UnityEngine.Quaternion.identity;
				}


				[SerializeField]
				DistortionCorrectionMethod distortionCorrection = DistortionCorrectionMethod.Native;
				public DistortionCorrectionMethod DistortionCorrection {
						get { return distortionCorrection; }
                        set
                        {
							// The device is told only on a real change. It enables the native path
							// only when the device reports support, and the screen data is then
							// recomputed.
							if (value != distortionCorrection && device != null)
							{
								device.SetDistortionCorrectionEnabled(value == DistortionCorrectionMethod.Native && NativeDistortionCorrectionSupported);
								device.UpdateScreenData();
							}
							distortionCorrection = value;
                        }
				}

				[Range(0f, 1.0f), SerializeField]
				float stereoScreenScale = 1.0f;
				public float StereoScreenScale {
						get { return stereoScreenScale; }
						set {
							// Values are clamped to 0.1–1.0 even though the inspector range starts
							// at 0. A real change drops the stereo screen so that the getter
							// creates a new pair on its next access.
							value = Mathf.Clamp (value, 0.1f, 1.0f);

							if (stereoScreenScale != value)
							{
								stereoScreenScale = value;
								StereoScreen = null; // reset
							}
						}
				}

			  	[HideInInspector]
				public bool autoUntiltHead = true;
			
				/// <summary>
				/// Static like device, so the textures are shared by whichever instance is current.
				/// </summary>
				static RenderTexture[] stereoScreen = null;
				public RenderTexture[] StereoScreen {
						get {

                            // With no distortion correction there are no per-eye textures;
                            // TorbenixEye then renders into the mono camera's target instead.
                            if (distortionCorrection == DistortionCorrectionMethod.None)
                                return null;
                         
								if (stereoScreen == null)
										StereoScreen = device.CreateStereoScreen ();
								
								return stereoScreen;

						}
						set {
							// Assigning the array that is already held is rejected, and this
							// includes assigning null when the field is already null.
							if (value == stereoScreen) {
									TorbenixLog.LogError ("set the same steroscreen.");
									return;
								}
					
								// Null can still be set when render textures are unsupported, so
								// the screen can always be cleared.
								if (!SystemInfo.supportsRenderTextures && value != null) {
									TorbenixLog.LogError ("Can't set StereoScreen: RenderTextures are not supported.");
									return;
								}
					
								stereoScreen = value;

								TorbenixLog.LogError("set the steroscreen.");
								if (device != null && stereoScreen != null) {
										TorbenixLog.LogError("set device steroscreen.");
										// Index 0 is passed as the left eye and index 1 as the
										// right, matching the indices TorbenixEye reads.
										device.SetStereoScreen (stereoScreen[0], stereoScreen[1]);
								}
					
								if (OnStereoScreenChanged != null)
										OnStereoScreenChanged (stereoScreen);
						}
				}

				public event StereoScreenChangeDelegate OnStereoScreenChanged;

				public bool ConfiginfoChanged { get; private set; }
				public TorbenixConfigInfo Info {
						get { return device.Info;}
						
					}
			
				public Pose3D HeadPose {
						get { return device.GetHeadPose (); }
				}
			
				public Pose3D EyePose (Eye eye) {
						return device.GetEyePose (eye);
				}
			
				public Matrix4x4 Projection (Eye eye) {
						return device.GetProjection (eye);
				}
			
				public TorbenixConfigInfo.EyeViewport Viewport (Eye eye) {
						return device.GetViewport (eye);
				}

				bool updated;

				/// <summary>
				/// Updates the state, so you can read updated values for head pose, etc.
				/// Calling this once per frame is optional, as it is done automatically
				/// at the end of the frame. You can call it more than once, but
				/// subsequent calls do nothing.
				/// </summary>
				public void UpdateState ()
				{
						// Only the EndOfFrame coroutine clears this flag, so while the manager is
						// disabled and the coroutine is stopped, every later call returns here.
						if (updated)
								return;
						
						updated = true;
                        device.UpdateState();
						DispatchEvents();
				}

        	
				/// <summary>
				/// Events. 
				/// </summary>
				public event Action OnTouchMoveUp;
				public event Action OnTouchMoveDown;
				public event Action OnTouchMoveForward;
				public event Action OnTouchMoveBackward;
				internal event Action OnCofingInfoChange;
				internal event Action OnConnected;
				public event Action OnLogicSwitchTrue;
				public event Action OnLogicSwitchFalse;
				/// <summary>
				/// Per-frame copies of the device flags, filled by DispatchEvents before the device
				/// flags are cleared.
				/// </summary>
				private bool TouchMoveUp { get; set; }
				private bool TouchMoveDown { get; set; }
				private bool TouchMoveForward { get; set; }
				private bool TouchMoveBackward { get; set; }
				private bool ConfigInfoChanged { get; set; }
				private bool BackButtonPressed { get; set; }
				private bool LogicSwitchTrue { get; set; }
				private bool LogicSwitchFalse { get; set; }
				private bool IsConnected { get; set; }


				/// <summary>
				/// Resets every device flag after DispatchEvents has copied it, so each device
				/// event is seen by one dispatch only.
				/// </summary>
				private void clearEvent() {
					device.configinfoChanged = false;
					device.backButtonPressed = false;
					device.isConnected = false;
					device.touchPressed = false;
					device.touchMoveDown = false;
					device.touchMoveUp = false;
					device.touchMoveForward = false;
					device.touchMoveBackward = false;
					device.logicSwitchFalse = false;
					device.logicSwitchTrue = false;
				}

				bool touchMoveFlag = false;
				float lastInterval = 0f;
				/// <summary>
				/// Throttles touch moves. When any move flag is set, it passes only if more than
				/// updateInterval seconds have gone by since the last move that passed; otherwise
				/// all four flags are cleared. With moves at 2.0, 3.0 and 3.6 seconds, the first
				/// passes, the second is cleared (3.0 is not past 3.5), and the third passes.
				/// </summary>
				private void checkTouch() {
					float mCurrentTime = Time.realtimeSinceStartup;
					if (TouchMoveBackward
						|| TouchMoveDown
						|| TouchMoveForward
						|| TouchMoveUp) {
								touchMoveFlag = true;
					} else {
						touchMoveFlag = false;
					}

					if (touchMoveFlag) {
						if (mCurrentTime > (lastInterval + updateInterval)) {
							lastInterval = mCurrentTime;
							touchMoveFlag = false;
						} else {
							TouchMoveBackward = false;
							TouchMoveDown = false;
						    TouchMoveUp = false;
						    TouchMoveForward = false;
						}
					}
				}

				/// <summary>
				/// Copies the device flags and clears them, then raises events in a fixed order:
				/// config change, connection, then down, up, forward and backward touch moves, and
				/// finally logic switch true and false.
				/// </summary>
				private void DispatchEvents() {
					TouchMoveUp = device.touchMoveUp;
					TouchMoveDown = device.touchMoveDown;
					TouchMoveForward = device.touchMoveForward;
				    TouchMoveBackward = device.touchMoveBackward;
					LogicSwitchFalse = device.logicSwitchFalse;
				    LogicSwitchTrue = device.logicSwitchTrue;
				    ConfiginfoChanged = device.configinfoChanged;
				    IsConnected = device.isConnected;
				    // The Escape key counts as a back press alongside the device flag.
				    BackButtonPressed = (device.backButtonPressed || Input.GetKeyDown(KeyCode.Escape));
				    clearEvent();

				    if(ConfiginfoChanged && OnCofingInfoChange != null) {
				      TORBENIX.TorbenixLog.LogError("OnCofingInfoChanged");
				      OnCofingInfoChange ();
				    }

				    if(IsConnected && OnConnected != null) {
				      TORBENIX.TorbenixLog.LogError("OnConnected");
				      OnConnected ();
				    }

					if (TouchMoveDown && OnTouchMoveDown != null) {
						TORBENIX.TorbenixLog.LogError("OnTouchMoveDown");
						OnTouchMoveDown ();
					}

					if (TouchMoveUp && OnTouchMoveUp != null) {
						TORBENIX.TorbenixLog.LogError ("OnTouchMoveUp");
						OnTouchMoveUp ();
					}
					
					if (TouchMoveForward && OnTouchMoveForward != null) {
						TORBENIX.TorbenixLog.LogError ("OnTouchMoveForward");
						OnTouchMoveForward ();
					}

					if (TouchMoveBackward && OnTouchMoveBackward != null) {
						TORBENIX.TorbenixLog.LogError ("OnTouchMoveBackward");
						OnTouchMoveBackward ();
					}

					if (LogicSwitchTrue && OnLogicSwitchTrue != null) {
						OnLogicSwitchTrue ();
					}

					if (LogicSwitchFalse && OnLogicSwitchFalse != null) {
						OnLogicSwitchFalse ();
					}
				}

				/// <summary>
				/// Post-render callback. You should automatically call this from a
				/// camera that is rendering the final image to the main screen.
				/// This is automatically called by <see cref="TorbenixPostRender" />,
				/// you don't need to call this yourself.
				/// </summary>
				public void PostRender ()
				{
					if(device != null) {
						device.PostRender();
					}
				}

				/// <summary>
				/// Replaces any existing device and initialises the new one. It records native
				/// distortion support before the screen data is computed, because the data may
				/// depend on that support. On every platform except iOS it subscribes to config and
				/// connect events so that both recompute the screen data.
				/// </summary>
				private void InitDevice() {
					if (device != null) {
						device.Destroy();
					}
					
					device = TorbenixBaseDevice.GetDevice();
					device.Init();
					NativeDistortionCorrectionSupported = device.SupportsNativeDistortionCorrection();
					TorbenixLog.Log("surport" + NativeDistortionCorrectionSupported);
					device.UpdateScreenData();
					
					if(TorbenixSdkConfig.PLATFORM.TORBENIX_UNITY_IOS != TorbenixSdkConfig.TORBENIX_PLATFORM) {
						OnCofingInfoChange += configInfoChangeMothed;
		                OnConnected += connected;
					}
				}

				private void connected() {
					TORBENIX.TorbenixLog.LogError("on the connected:********************");
					device.UpdateScreenData();
				}


				private void configInfoChangeMothed() {
						device.UpdateScreenData();
				}

				
				/// <summary>
				/// Gets or sets the zero quaternion. This quaternion is applied as a
				/// post-transform to the head pose orientation, so you can reset the
				/// forward vector after a controller event.
				/// </summary>
				/// <value>The ZeroQuat value.</value>
				public Quaternion ZeroQuaternion { get; set; }
			
				void OnEnable ()
				{
						// On the default platform, a device that is missing is created again when
						// the component is enabled.
						if (TorbenixSdkConfig.TORBENIX_PLATFORM == TorbenixSdkConfig.PLATFORM.TORBENIX_UNITY_DEFAULT && device == null)
						{
							InitDevice();
						}
					        // The coroutine is started by name so that OnDisable can stop it by
					        // the same name.
					        StartCoroutine ("EndOfFrame");
				}

				void OnDisable ()
				{
						StopCoroutine ("EndOfFrame");
				}
			
				/// <summary>
				/// After each frame's rendering, this forces one UpdateState and then clears the
				/// flag, so the first caller in the next frame gets fresh device state.
				/// </summary>
				IEnumerator EndOfFrame ()
				{
						while (true) {
								yield return new WaitForEndOfFrame ();
								UpdateState ();
								updated = false;
						}
				}
				
				public void UpdateConfigInfo () {
						device.UpdateScreenData ();
				}
		}
}
