/*
 * Layout codes and a thin wrapper: IxrarioMediaRender stores the mode and path given to Init and
 * forwards every playback call unchanged to one lazily created IxrarioRenderUityMediaPlugin.
 */
using UnityEngine;
using dvrplayer;
namespace dvrplayer
{
	public class MediaMode
	{
		/// <summary>
		/// Values 0 to 2 are panorama layouts and 3 to 5 plane layouts; TorbenixVideoPlayerPlane
		/// sizes textures by testing mode &gt; 2.
		/// </summary>
		public const int TYPE_LEFT_RIGHT_PANORAMA = 0;
		public const int TYPE_UP_DOWN_PANORAMA = 1;
		public const int TYPE_SINGLE_PANORAMA = 2;
		public const int TYPE_LEFT_RIGHT_PLANE = 3;
		public const int TYPE_UP_DOWN_PLANE = 4;
		public const int TYPE_SINGLE_PLANE = 5;

	}

	public class IxrarioMediaRender
	{
		private int mediaMode;
		private MediaState mediaState;
		private string filePath;
		private IxrarioRenderUityMediaPlugin plugin;
		private IxrarioRenderUityMediaPlugin Plugin
		{
			get
			{
				// Created on first use and then reused, so every call on this instance reaches the
				// same plugin object.
				if (plugin == null)
				{
					plugin = new IxrarioRenderUityMediaPlugin();
				}
				return plugin;
			}
		}
		public int Mode
		{

			get
			{
				// Mode from the last Init, or 0 before any Init.
				return mediaMode;
			}
		}

		public void Init(int mode, string filePath)
		{
			TorbenixLog.Log("***************init**********" + filePath + "," + mode);
			mediaMode = mode;
			this.filePath = filePath;
			Plugin.Init(Mode, filePath);
		}
		public void SetTextures(int[] textures, int textureWidth, int textureHeight)
		{
			Plugin.SetTextureId(textures, textureWidth, textureHeight);
		}
		public void Start()
		{
			Plugin.Start();
		}
		public void Update()
		{
			Plugin.Update();
		}
		public void Stop()
		{
			Plugin.Stop();
		}
		public void Destory()
		{
			Plugin.Destory();
		}
		public MediaState GetAndroidState()
		{

			int state = Plugin.GetMediaState();
			// Casting an int to an enum always succeeds in C#, so a code with no matching member
			// comes back as an unnamed MediaState value.
			return (MediaState)state;
		}
		public int[] GetMediaSize()
		{
			return Plugin.GetMediaSize();
		}

		public void SeekTo(long timeMs)
		{
			Plugin.SeekTo(timeMs);
		}
		public long getCurrentPosition()
		{
			return Plugin.GetCurrentPosition();
		}
		public long GetDuration()
		{
			return Plugin.GetDuration();
		}
		public bool IsPlaying()
		{
			return Plugin.IsPlaying();
		}
		public void PausePlay()
		{
			Plugin.PausePlay();
		}
		public void SwitchMode(string resourcesType)
		{
			Plugin.SwitchMode(resourcesType);
		}
		public void ChangeMode(int mode)
		{
			Plugin.ChangeMode(mode);
		}


		public void SetPanoramaRenderMatrix(Quaternion q)
		{
			Plugin.SetPanoramaRenderMatrix(q);
		}
	}
}
