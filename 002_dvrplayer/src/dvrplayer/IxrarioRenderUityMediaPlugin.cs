/*
 * Calls a Java video player object through AndroidCall: every public method first ensures that
 * object exists, then invokes one instance method by name with boxed arguments. Getters start from
 * a default (0, false, -1 or a zeroed array) and return whatever the ref call leaves. Init is the
 * call that hands the Java player its mode, file path and the current Unity activity.
 */
using UnityEngine;
using dvrplayer;

namespace dvrplayer
{
    public class IxrarioRenderUityMediaPlugin
	{

		/// <summary>
		/// Created by CheckObject on first use and reused for the lifetime of this instance.
		/// </summary>
		AndroidJavaObject unityVideo;
		string classname = "com.obronor.player.unity.TORBENIXUnityVideoPlay";

		public AndroidJavaObject GetActivity()
		{

			// Looks up the current activity on each call and disposes the class handle right after
			// reading it.
			AndroidJavaClass unityPlay = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj = unityPlay.GetStatic<AndroidJavaObject>("currentActivity");
			unityPlay.Dispose();
			return obj;

		}

		void CheckObject()
		{
			if (unityVideo == null)
			{
				unityVideo = AndroidCall.Create(classname);
			}
		}
		public void Init(int mode, string filePath)
		{


			CheckObject();
			// Arguments go as mode, path, activity, in that order.
			AndroidCall.CallObjectMethod(unityVideo, "init", new object[] { mode, filePath, GetActivity() });
		}
		public void SetTextureId(int[] textureIds, int textureWidth, int textureHeight)
		{
			CheckObject();
			// Texture handles go as one int array, followed by the shared width and height.
			AndroidCall.CallObjectMethod(unityVideo, "setTextures", new object[] { textureIds, textureWidth, textureHeight });
		}
		public void SeekTo(long timeMs)
		{
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "seekTo", new object[] { timeMs });
		}

		public long GetCurrentPosition()
		{

			CheckObject();
			long pos = 0;
			AndroidCall.CallObjectMethod<long>(ref pos, unityVideo, "getCurrentPosition");
			return pos;
		}

		public long GetDuration()
		{

			CheckObject();
			long duration = 0;
			AndroidCall.CallObjectMethod<long>(ref duration, unityVideo, "getDuration");
			return duration;
		}

		public bool IsPlaying()
		{

			CheckObject();
			bool isPlay = false;
			AndroidCall.CallObjectMethod<bool>(ref isPlay, unityVideo, "isPlaying");
			return isPlay;
		}
		public void PausePlay()
		{
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "pausePlay");
		}
		public void SwitchMode(string resourcesType)
		{
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "switchMode", new object[] { resourcesType });
		}
		public void Start()
		{
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "start");
		}
		public void Update()
		{
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "update");
			// The Java update renders through the native graphics API; GL.InvalidateState makes
			// Unity drop its cached render state so its next draw does not rely on settings
			// changed meanwhile.
			GL.InvalidateState();
		}
		public void Stop()
		{
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "stop");
		}
		public void Destory()
		{
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "destory");
		}

		public int GetMediaState()
		{
			CheckObject();
			// Returns -1 if the call leaves state unwritten; IxrarioMediaRender casts the result
			// to MediaState.
			int state = -1;
			AndroidCall.CallObjectMethod<int>(ref state, unityVideo, "getMediaState");
			return state;
		}

		public int[] GetMediaSize()
		{
			CheckObject();
			int[] sizes = new int[2];
			AndroidCall.CallObjectMethod<int[]>(ref sizes, unityVideo, "getMediaSize");
			return sizes;
		}

		public void SetPanoramaRenderMatrix(Quaternion q)
		{
			// The quaternion is packed as x, y, z, w, the order the Java setPanoramaRenderMatrix
			// receives.
			float [] data={
				q.x,
				q.y,
				q.z,
				q.w
			};
			
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "setPanoramaRenderMatrix", new object[] { data });
		}

		public void ChangeMode(int mode)
		{
			CheckObject();
			AndroidCall.CallObjectMethod(unityVideo, "changeMode", new object[] { mode });
		}
	}
}
