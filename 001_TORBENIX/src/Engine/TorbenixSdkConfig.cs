namespace TORBENIX.Engine
{
	/// <summary>
	/// SDK settings. They hold the defaults until a setting script (TorbenixSetting) changes them,
	/// and the SDK may start before it does.
	/// </summary>
	public static class TorbenixSdkConfig
	{
		public enum PLATFORM
		{
			TORBENIX_UNITY_DEFAULT,
			TORBENIX_UNITY_IOS,
			UNITY5
		}

		public static PLATFORM TORBENIX_PLATFORM = PLATFORM.TORBENIX_UNITY_DEFAULT;
		public static bool isUnity5 = false;

		/// <summary>
		/// Passed to the native renderer as 0/1 flags: chromatic aberration correction, mirrored
		/// image, vignette; then the OpenGL ES version.
		/// </summary>
		public static int isAberration = 1;
		public static int isReverse = 0;
		public static int isVignette = 1;
		public static int openglVersion = 2;
	}
}

// Imported by HeadAimControler.cs, AdapterVRSetting.cs and temMat.cs; nothing is used from them.
namespace TORBENIXConfig { }
namespace TORBENIX.Entry { }
namespace Adapter.Hardware { }
namespace Multiverse.AppStore { }
