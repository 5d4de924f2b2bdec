/*
 * Rotates this transform from the SDK head pose once per frame, in LateUpdate, or in Update when
 * updateEarly is set; Update clears the updated flag, so only the first call in each frame does
 * the work.
 */
using UnityEngine;
using TORBENIX.SystemEvents;

namespace TORBENIX.Engine
{
		public class TorbenixHeadTracking : MonoBehaviour
		{
				public Transform target;
				public bool trackRotation = true;

				bool updated;
				public bool updateEarly = false;

				void Update ()
				{
						updated = false;
						
						if (updateEarly) {
								UpdateHead ();
						}
				}
		
				void LateUpdate ()
				{
						UpdateHead ();
				}
		
				private void UpdateHead ()
				{
						if (updated)
								return;
			
						updated = true;
						TorbenixManager.SDK.UpdateState ();
			
						if (trackRotation) {
								Quaternion orient = TorbenixManager.SDK.HeadPose.Orientation;
								if (target == null) {
										// Without a target, ZeroQuaternion is applied after the
										// head orientation in local space; with a target, the
										// orientation is added on top of the target's world
										// rotation.
										transform.localRotation = orient * TorbenixManager.SDK.ZeroQuaternion;
								} else {
										transform.rotation = target.rotation * orient;
								}
						}
			
				}
		}
}
