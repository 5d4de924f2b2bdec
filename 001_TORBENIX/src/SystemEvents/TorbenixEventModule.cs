using UnityEngine;
using LitJson;
using TORBENIX.Engine;

namespace TORBENIX.SystemEvents
{
	/// <summary>
	/// Receives the headset events the Java side sends (see TorbenixUnityEvent) and queues them as
	/// the codes TorbenixAndroidDevice reads: 11 back, 10 other keys, 21 touch, 22 up, 23 down,
	/// 24 forward, 25 backward, 31 connected, 41/42 logic switch on/off.
	/// </summary>
	public class TorbenixEventModule : MonoBehaviour
	{
		const int KEYCODE_BACK = 4;

		void onSdkConnected(string json) {
			Push(31);
		}

		/// <summary>
		/// The key is an Android key code; only back is told apart.
		/// </summary>
		void onKeyEvent(string json) {
			Push((int)JsonMapper.ToObject(json)[TorbenixUnityEvent.KEY_TAG] == KEYCODE_BACK ? 11 : 10);
		}

		void onTouchEvent(string json) {
			Push(21);
		}

		void onLogicSwitchEvent(string json) {
			Push((bool)JsonMapper.ToObject(json)[TorbenixUnityEvent.LOGIC_SWITCH_VALUE_TAG] ? 41 : 42);
		}

		void onTouchMove(string json) {
			int type = (int)JsonMapper.ToObject(json)[TorbenixUnityEvent.TOUCH_TAG];
			if (type == TorbenixUnityEvent.MOVE_TYPE_FORWARD)
				Push(24);
			else if (type == TorbenixUnityEvent.MOVE_TYPE_BACKWARD)
				Push(25);
			else if (type == TorbenixUnityEvent.MOVE_TYPE_UP)
				Push(22);
			else if (type == TorbenixUnityEvent.MOVE_TYPE_DOWN)
				Push(23);
		}

		/// <summary>
		/// The queue is filled under its lock, as ProcessEvents expects.
		/// </summary>
		void Push(int code) {
			TorbenixAndroidDevice device = (TorbenixAndroidDevice)TorbenixManager.SDK.GetDevice();
			lock (device.EventQueue) {
				device.EventQueue.Enqueue(code);
			}
		}
	}
}
