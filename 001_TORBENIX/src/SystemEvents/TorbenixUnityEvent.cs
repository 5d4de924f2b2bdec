using UnityEngine;
 
namespace TORBENIX.SystemEvents
{
	/// <summary>
	/// Module name, callback names and data keys for headset events. Events are matched on these
	/// strings and codes, so changing a value breaks matching.
	/// </summary>
	internal class TorbenixUnityEvent
	{
		public static string EVENT_MODULE = "TorbenixEventModule";

		public static string PUSH_SDK_CONNECT_EVENT_FUNC = "onSdkConnected";
		public static string PUSH_KEY_EVENT_FUNC = "onKeyEvent";
		public static string PUSH_TOUCH_EVENT_FUNC = "onTouchEvent";
		public static string PUSH_LOGIC_SWITCH_EVENT_FUNC = "onLogicSwitchEvent";
		public static string PUSH_TOUCH_MOVE_FUNC = "onTouchMove";

	  	public static string KEY_TAG = "key_tag";
		public static string KEY_VALUE_TAG = "key_value_tag";

		public static string TOUCH_TAG = "touch_event_type";          
		public static string TOUCH_VALUE1_TAG = "touch_x_value";         
		public static string TOUCH_VALUE2_TAG = "touch_y_value";         
		public static string TOUCH_VALUE3_TAG = "touch_value_extend";     

	  	public static string LOGIC_SWITCH_VALUE_TAG = "logic_switch_value_tag";   
	  
	  	/// <summary>
	  	/// Touch move direction codes: forward 1, backward 2, up 3, down 4.
	  	/// </summary>
	  	public static int MOVE_TYPE_FORWARD = 1;
	  	public static int MOVE_TYPE_BACKWARD = 2;
		   
	  	public static int MOVE_TYPE_UP = 3;
	  	public static int MOVE_TYPE_DOWN = 4;
	}
}
