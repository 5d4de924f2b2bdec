using TORBENIX.Engine;
using UnityEngine;

public class TorbenixSetting : MonoBehaviour
{
  public const float FadeinTime = 0.8f;

  /// <summary>
  /// Static constructor, so the SDK configuration is applied before any TorbenixSetting instance wakes.
  /// </summary>
  static TorbenixSetting()
  {
    TorbenixLog.LogEnable = true;
    TorbenixSdkConfig.isUnity5 = true;
    TorbenixSdkConfig.TORBENIX_PLATFORM = TorbenixSdkConfig.PLATFORM.UNITY5;
  }

  private void Awake(){
    TorbenixManager.SDK.StereoScreenScale = 1f;

    BackdropScale.StereoScreenScale = TorbenixManager.SDK.StereoScreenScale;
  }

  static float zeroy = 0f;
  bool switcher = true;
 
}
