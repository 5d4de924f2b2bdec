/*
 * On start, fixes the SDK stereo screen scale at 1.0 and mirrors it into BackdropScale.
 */
using UnityEngine;
using Adapter.Engine;
public class AdapterMovieSetting : MonoBehaviour
{
    void Start()
    {
        Adapter.Engine.AdapterManager.SDK.StereoScreenScale = 1.0f;
        BackdropScale.StereoScreenScale = Adapter.Engine.AdapterManager.SDK.StereoScreenScale;

    }
}
