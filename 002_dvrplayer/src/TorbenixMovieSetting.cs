/*
 * On Start, sets the SDK stereo screen scale to 1 and copies it into `BackdropScale`.
 */
using TORBENIX.Engine;
using UnityEngine;

public class TorbenixMovieSetting : MonoBehaviour
{
	void Start () {
		TorbenixManager.SDK.StereoScreenScale = 1f;
		
		BackdropScale.StereoScreenScale = TorbenixManager.SDK.StereoScreenScale;
	}
}
