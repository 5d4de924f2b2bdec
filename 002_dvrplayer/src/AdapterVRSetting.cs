/*
 * Sets Adapter.Engine config flags in a static constructor, so they are in place before any
 * instance exists, then fixes the stereo screen scale at 1.0 on Awake.
 */
using UnityEngine;
using Adapter.Engine;
using TORBENIX.Entry;
using Adapter.Hardware;
public class AdapterVRSetting : MonoBehaviour
{
    /// <summary>
    /// static手动强制切换unity init前资源加载机别
    /// </summary>
    static AdapterVRSetting()
    {
        Adapter.Engine.AdapterSdkConfig.isUnity5 = true;
        Adapter.Engine.AdapterSdkConfig.TORBENIX_PLATFORM = Adapter.Engine.AdapterSdkConfig.PLATFORM.DVRBASECORE;
    }
    
    /// <summary>
    /// Awake sets the scale earlier than a Start handler would, and copies it into BackdropScale.
    /// </summary>
    void Awake()
    {
        Adapter.Engine.AdapterManager.SDK.StereoScreenScale = 1.0f;
        BackdropScale.StereoScreenScale = Adapter.Engine.AdapterManager.SDK.StereoScreenScale;
    }
}
