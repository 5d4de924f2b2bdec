/*
 * Plays one video onto two plane renderers, each showing its own texture. Init hands the mode and
 * path stored in DataInterchange to IxrarioMediaRender and sets the state to INIT. Update then
 * polls the media size each frame until it is known, builds both textures, passes their native
 * handles to the renderer and moves to PREPARED. While playing or paused, Update sends the head
 * orientation and advances the renderer. With IsAutoPlay set, the first PREPARED frame starts
 * playback and seeks to a position saved in PlayerPrefs, and mediaState gates which calls reach
 * the renderer.
 */
using UnityEngine;
using System.Collections;
using dvrplayer;

public class TorbenixVideoPlayerPlane : MonoBehaviour
{
    private Texture2D textureLeft;
    private Texture2D textureRight;
    public GameObject planeLeft;
    public GameObject planeRight;
    private IxrarioMediaRender ixrarioMediaRender;
    private int width = 0;
    /// <summary>
    /// Media size reported by the renderer; the texture size below is derived from it and capped.
    /// </summary>
    private int height = 0;
    private int textureWidth = 0;
    private int textureHeight = 0;
    private int[] textureIds = null;
    public MediaState mediaState = MediaState.NONE;
    /// <summary>
    /// Caps on texture sides: plane layouts are limited to 640 by 640, while panorama layouts are
    /// limited to 720 wide and kept square.
    /// </summary>
    private int MaxWidth3D = 640;
    private int MaxHight3D = 640;
    private int MaxWidthPano = 720;
    Renderer lr;
    Renderer rr;
	/// <summary>
	/// Idle colour for both planes, set as the material tint by Init and StopPlay and written into
	/// every texel of the new textures.
	/// </summary>
	Color origColor = new Color(0.03529412f,0.050980393f,0.039215688f ,1);
	public bool IsAutoPlay { get ;set;}
    // Use this for initialization
    void Start()
    {
        // Start and Init share this lazy setup; whichever runs first creates the renderer and
        // fetches both Renderer components, but only Init also tints the planes.
        if (ixrarioMediaRender == null)
        {
            ixrarioMediaRender = new IxrarioMediaRender();
			lr=planeLeft.GetComponent<Renderer>();
			rr=planeRight.GetComponent<Renderer>();
        }
    }

	public void Init()
	{
		if (ixrarioMediaRender == null)
		{
			ixrarioMediaRender = new IxrarioMediaRender();
			lr=planeLeft.GetComponent<Renderer>();
			rr=planeRight.GetComponent<Renderer>();
			lr.material.color=origColor;
			rr.material.color=origColor;
		}
		Debug.Log ("==============TorbenixVideoPlayerPlane====Start==============");
		Debug.Log ("playerlog : " + (int)DataInterchange.Instance.type);
		Debug.Log ("playerlog : " + DataInterchange.Instance.PlayPath);
		// Mode and path are read from DataInterchange at this moment, so they must be set before
		// Init; Update's setup branch runs only once the state is INIT.
		ixrarioMediaRender.Init((int)DataInterchange.Instance.type, DataInterchange.Instance.PlayPath);
		mediaState = MediaState.INIT;
	}
    // Update is called once per frame
    void Update()
    {

        if (mediaState == MediaState.INIT)
        {

            int[] sizes = ixrarioMediaRender.GetMediaSize();
            width = sizes[0];
            height = sizes[1];

            // A zero size means the media is not ready yet; the state stays INIT and this check
            // repeats next frame.
            if (width > 0 && height > 0)
            {
                textureIds = new int[2];
                TorbenixLog.LogError("TYPE~~~~:" + (int)(DataInterchange.Instance.type));
                // Modes above 2 are the plane layouts in MediaMode. Width is half the media width
                // capped at 640, and height keeps that half-frame's aspect, also capped: 1920x540
                // gives min(960,640)=640 wide and 640*540*2/1920=360 high. Panorama modes use a
                // square: 3840x1920 gives min(1920,720)=720, so 720x720.
                if ((int)(DataInterchange.Instance.type) > 2)
                {
                    textureWidth = Mathf.Min(width / 2, MaxWidth3D);
                    textureHeight = Mathf.Min(textureWidth * height * 2 / width, MaxHight3D);
                }
                else
                {
                    textureWidth = Mathf.Min(width / 2, MaxWidthPano);
                    textureHeight = textureWidth;
                }
                TorbenixLog.LogError("width:"+textureWidth+",height"+textureHeight);
                textureLeft = new Texture2D(textureWidth, textureHeight);
                textureRight = new Texture2D(textureWidth, textureHeight);
                Debug.Log("JR : 加载图片");
                // Every texel starts as origColor, and the material tint is switched to white
                // below, so the idle colour now comes from the texture content instead of the
                // tint.
                Color [] blackColors = textureLeft.GetPixels();
                for (int i = 0; i < blackColors.Length ; ++i )
                {
					blackColors[i] = origColor;
                }
                textureLeft.SetPixels(blackColors);
                textureRight.SetPixels(blackColors);
                textureLeft.Apply();
                textureRight.Apply();
                lr.material.color = Color.white;
                rr.material.color = Color.white;
                textureLeft.filterMode = FilterMode.Bilinear;
                textureLeft.wrapMode = TextureWrapMode.Clamp;
                textureRight.filterMode = FilterMode.Bilinear;
                textureRight.wrapMode = TextureWrapMode.Clamp;
                lr.material.mainTexture = textureLeft;
                rr.material.mainTexture = textureRight;

                // The native handles of both textures, together with the capped size, are what the
                // Java player gets.
                textureIds[0] = (int)textureLeft.GetNativeTexturePtr();
                textureIds[1] = (int)textureRight.GetNativeTexturePtr();
                if (textureIds != null)
                {
                    ixrarioMediaRender.SetTextures(textureIds, textureWidth, textureHeight);
                    TorbenixLog.LogError("0:" + textureIds[0] + "  1:" + textureIds[1]);
                    mediaState = MediaState.PREPARED;
                }
            }
        }
        else if (mediaState == MediaState.ISPLAYING || mediaState == MediaState.PAUSE)
        {
            ///更新3D头显信息
            if (ScenesParams.IsUseGyro)
            {
                // Orientation comes from one of two head-pose sources chosen by
                // ScenesParams.IsUseGyro, and is sent before the renderer update on every frame
                // while playing or paused.
                ixrarioMediaRender.SetPanoramaRenderMatrix(Adapter.Engine.AdapterManager.SDK.HeadPose.Orientation);
            }
            else
            {
                ixrarioMediaRender.SetPanoramaRenderMatrix(TORBENIX.Engine.TorbenixManager.SDK.HeadPose.Orientation);
            }

            ixrarioMediaRender.Update();
        }

		if (IsAutoPlay && mediaState == MediaState.PREPARED )
		{
			// Cleared first so auto-play fires only once per preparation.
			IsAutoPlay=false;
			TorbenixLog.LogError("Start!!!!!");
			// StartPlay sets ISPLAYING before SeekTo runs; SeekTo ignores calls in PREPARED, so
			// swapping these two steps would drop the saved position.
			StartPlay();
            // Streamed resources keep progress under the resource id as key and local files under
            // their path; the stored string is parsed as milliseconds, and an unparsable value
            // means no seek.
            if (DataInterchange.Instance.LocalfilePath == string.Empty)
            {
                if (PlayerPrefs.HasKey(DataInterchange.Instance.resourceid.ToString()))
                {
                    long pos = 0;
                    bool isLong = long.TryParse(PlayerPrefs.GetString(DataInterchange.Instance.resourceid.ToString()), out pos);

                    Debug.Log("有进度？ ============  " + isLong + pos.ToString());
                    if (isLong)
                    {
                        SeekTo(pos);
                    }
                }
            }
            else if (PlayerPrefs.HasKey(DataInterchange.Instance.LocalfilePath))
            {
                long pos = 0;
                bool isLong = long.TryParse(PlayerPrefs.GetString(DataInterchange.Instance.LocalfilePath), out pos);
                Debug.Log("有进度？ ============  " + isLong);
                if (isLong)
                {
                    SeekTo(pos);
                }
            }
		}
    }
    public IEnumerator UpdateItems()
    {
        yield return 0;
    }
    public void StartPlay()
    {
        // Only PREPARED or PAUSE may start playback; calls in any other state are ignored.
        if (mediaState == MediaState.PREPARED || mediaState == MediaState.PAUSE)
        {
            mediaState = MediaState.ISPLAYING;
            ixrarioMediaRender.Start();
        }
    }
    public void StopPlay()
    {
		// Restores the idle tint; the state becomes STOP whatever it was, so StartPlay and
		// ContinuePlay reject it until Init and Update prepare it again.
		lr.material.color=origColor;
		rr.material.color=origColor;
        mediaState = MediaState.STOP;
        ixrarioMediaRender.Stop();
    }
    void DestoryPlay()
    {
        ixrarioMediaRender.Destory();
    }
    void OnDestroy()
    {
        mediaState = MediaState.STOP;
        // The renderer is absent if the object is destroyed before Start or Init ran.
        if (ixrarioMediaRender != null)
        {
            ixrarioMediaRender.Stop();
            ixrarioMediaRender.Destory();
        }
    }
    public void ContinuePlay()
    {
        // Same guard and effect as StartPlay.
        if (mediaState == MediaState.PREPARED || mediaState == MediaState.PAUSE)
        {
            mediaState = MediaState.ISPLAYING;
            ixrarioMediaRender.Start();
        }
    }
    public void SeekTo(long timeMs)
    {
        // Seeks are accepted only while playing or paused; other states drop them.
        if (mediaState == MediaState.ISPLAYING || mediaState == MediaState.PAUSE)
        {
            ixrarioMediaRender.SeekTo(timeMs);
        }
    }
    public long GetCurrentPosition()
    {
        return ixrarioMediaRender.getCurrentPosition();
    }
    public long GetDuration()
    {
        return ixrarioMediaRender.GetDuration();
    }
    public bool IsPlaying()
    {
        return ixrarioMediaRender.IsPlaying();
    }
    public void PausePlay()
    {
        // Sets PAUSE without checking the current state, so pausing from PREPARED also lets
        // StartPlay accept the next start.
        mediaState = MediaState.PAUSE;
        ixrarioMediaRender.PausePlay();
    }
    public void switchMode(string resourcesType)
    {
        ixrarioMediaRender.SwitchMode(resourcesType);
    }
    public MediaState GetMediaState()
    {
        return mediaState;
    }
    public void ExitPlayer()
    {
        // Pause, stop, then destroy, leaving the state as STOP.
        PausePlay();
        StopPlay();
        DestoryPlay();
    }
    public void ChangeMode(int mode)
    {
        ixrarioMediaRender.ChangeMode(mode);
    }
}
