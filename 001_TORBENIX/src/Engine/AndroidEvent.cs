using UnityEngine;
using TORBENIX.SystemEvents;

namespace TORBENIX.Engine
{
	/// <summary>
	/// Bridge to the SDK's Java side: starts it with the activity, and reads the headset profile
	/// and the sensor orientation from it. The Java side sends headset events to the
	/// TorbenixEventModule object, created here.
	/// </summary>
	public static class AndroidEvent
	{
		const string className = "com.torbenix.sdk.unity.AndroidEvent";
		static AndroidJavaClass bridge;

		public static void Init() {
			new GameObject(TorbenixUnityEvent.EVENT_MODULE).AddComponent<TorbenixEventModule>();
			bridge = new AndroidJavaClass(className);
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				bridge.CallStatic("init", player.GetStatic<AndroidJavaObject>("currentActivity"));
			}
		}

		public static float[] GetTorbenixConfigInfo() {
			return bridge.CallStatic<float[]>("getConfigInfo");
		}

		/// <summary>
		/// The Java side gives the orientation in x, y, z, w order.
		/// </summary>
		public static Quaternion GetSensorQuaternion() {
			float[] q = bridge.CallStatic<float[]>("getSensorQuaternion");
			return new Quaternion(q[0], q[1], q[2], q[3]);
		}
	}
}
