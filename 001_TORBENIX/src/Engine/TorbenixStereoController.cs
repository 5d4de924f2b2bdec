using UnityEngine;

namespace TORBENIX.Engine
{
	/// <summary>
	/// Marks the mono camera whose settings the TorbenixEye cameras below it copy.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class TorbenixStereoController : MonoBehaviour {
	}
}
