/*
 * Drives video playback as one state of the state machine. OnEnter looks up the bridge component,
 * state machine, input manager and head-aim controller, then requests video info. That info
 * arrives later through IsVideoInfoReady or IsLocalVideoReady, and InitPlay then builds the play
 * page and starts the player. Each frame, Update raycasts from the left camera and turns a gaze
 * that rests on a slider picture into a seek or a brightness, volume or distance change; it also
 * polls the play position once the timer has set a flag. Two stacks hold a history so the back and
 * forward buttons can walk between videos, and SaveTime stores resume positions in PlayerPrefs
 * before the video is switched or the state is left.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TORBENIX;
using System.Collections;

public class VideoState : FSMState
{

	/// <summary>
	/// Number of steps on the volume and brightness scales; raw device values are mapped onto 0..15
	/// and back.
	/// </summary>
	private const int ItemCount = 15;
	/// <summary>
	/// Width of the distance scale: SliderSceneClick maps a fraction of 0..1 onto about -5..5.
	/// </summary>
	private const int SceneItem = 10;
	/// <summary>
	/// Step added or removed by each volume or brightness button press.
	/// </summary>
	private const int decincCount = 1;
	protected const int requestCount = 6;

	public event Action OnBegin;
	public event Action OnFinish;

	public AppStoreUnity _appStroeUnity;

	VideosData _data;
	bool isFirstEnter = true;
	protected FSMStateMachine fsm;
	protected UIModule uiModule;
	protected float curPro;
	protected float totalPro;
	protected bool isDownload;
	protected VideoDetailPage detailPage;
	protected VideoPlayPage playPage;
	protected List<string> recommend;
	/// <summary>
	/// Seconds that must pass after StartHidePlayerController before Update hides the controls.
	/// </summary>
	private const int k_TIME_FOR_HDIE_PLAYER_CONTROLLER = 2;
	protected TorbenixVideoPlayerPlane _player;
	protected float percent;
	protected bool needUpdatePlayTime;
	/// <summary>
	/// curtime and duration are refreshed by updatePlayTime and then read by seeks, SaveTime and
	/// ChangeMode.
	/// </summary>
	protected long curtime;
	protected long duration;
	public bool isPlay;
	/// <summary>
	/// Object hit by last frame's ray; the dwell timer only runs while the same object (compared by
	/// name) stays hit.
	/// </summary>
	protected GameObject lastHit;
	/// <summary>
	/// frontVideos holds videos played before the current one (pushed by NextSerail, popped by
	/// FrontSerail); backVideos holds videos left by going back, and NextSerail replays them before
	/// trying anything else.
	/// </summary>
	protected Stack<VideosData> frontVideos;
	protected Stack<VideosData> backVideos;
	protected VRInputManager input;
	HeadAimControler aim;
	/// <summary>
	/// Seconds the gaze has rested on the current slider picture; more than 2 fires its click.
	/// </summary>
	float time;
	bool isFristLeave;
	/// <summary>
	/// Position of the last gaze hit along the picture, as a fraction: 0 at the left edge, 0.5 at
	/// the centre, 1 at the right edge.
	/// </summary>
	float per;
	/// <summary>
	/// Fraction last shown in the time label on the progress slider; a dwell click seeks to this
	/// value.
	/// </summary>
	float lastShowPer;
	/// <summary>
	/// Frames counted since the last volume check in FetchSoundVolumeAndUpdate.
	/// </summary>
	int counter;

	float hidePlayerControllerCounter;
	bool needToHidePlayerController;
	/// <summary>
	/// The Elapsed event of System.Timers.Timer is raised on a thread-pool thread, so TimeTask only
	/// sets a flag and Update does the Unity work on the main thread.
	/// </summary>
	Timer timer;

	bool isMask;

	//Volume related
	int lastSoundVolume;
	/// <summary>
	/// Number of FetchSoundVolumeAndUpdate calls between two reads of the system volume.
	/// </summary>
	const int SOUND_VOLUME_CHECK_FREQUENCE = 30;

	private static Dictionary<string, int> dj;

	/// <summary>
	/// Registers the state under its name and its GameStateEnum id.
	/// </summary>
	public VideoState ()
		: base ("VideoState", (uint)GameStateEnum.VideoState)
	{
		;
	}

	public override void OnEnter (FSMTranslation translation)
	{
		_appStroeUnity = GameObject.Find ("APP_TO_UNITY(Clone)").GetComponent<AppStoreUnity> ();
		fsm = SingletonMonoBehaviour<ClientDaemon>.Instance.stateMachine;
		uiModule = SingletonMonoBehaviour<ClientDaemon>.Instance.FindModule ("UIModule") as UIModule;
		frontVideos = new Stack<VideosData> ();
		backVideos = new Stack<VideosData> ();
		input = GameObject.Find ("UIRoot(Clone)").transform.FindChild ("EventSystem").GetComponent<VRInputManager> ();
		
		GameObject curManager = AppstoreVRManager.Instance.GetCurManager ();
		GameObject leftCamera = curManager.transform.FindChild ("Head/TorbenixCamera/LeftCamera").gameObject;
		aim = leftCamera.GetComponentInChildren<HeadAimControler> ();
		aim.AddEvent ();
		
		// Runs last because, for a local file, it calls LocalVideoInit straight away, and that
		// needs the bridge and both stacks already set.
		RequestVideoInfo ();
	}

	/// <summary>
	/// Quite runs before DataInterchange is cleared because SaveTime picks its key from
	/// LocalfilePath.
	/// </summary>
	public override void OnLeave (FSMTranslation translation)
	{
		if (playPage != null) {
			playPage.ShowPoint();
			Quite ();
		}
		DataInterchange.Instance.Clear();
		aim.DeleteEvent ();
		AppstoreVRManager.Instance.ChangeTorbenixByPageState(GameStateEnum.HomePage);
	}

	public override void Update (float deltaTime)
	{
		// Hides the controls once the countdown started by StartHidePlayerController has run for
		// two seconds.
		if (needToHidePlayerController && Time.realtimeSinceStartup > hidePlayerControllerCounter + k_TIME_FOR_HDIE_PLAYER_CONTROLLER) {
			StopHidePlayerController ();
			HidePlayerController ();
		}
		// The flag is set from the timer thread by TimeTask.
		if (isPlay && needUpdatePlayTime) {
			updatePlayTime ();
		}
		//设备上按下返回，退出视频播放器
		if (Input.GetKeyDown (KeyCode.Escape)) {
			fsm.changeState ((uint)GameStateEnum.AppDetailState);
		}
		//prevent null, and not sure that will be null or not
		if (this.playPage != null)
		{	
			// Runs every frame while a play page exists; the volume is only read on every
			// thirtieth call.
			FetchSoundVolumeAndUpdate();
		
			Ray ray = new Ray (playPage.leftCamera.transform.position, playPage.leftCamera.transform.forward);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (lastHit != null) {
					// A different object resets the dwell, so the two seconds must be spent on one
					// picture.
					if (!hit.collider.name.Equals (lastHit.name)) {
						time = 0;
					} else if (hit.collider.name.EndsWith ("Pic")) {
						time += deltaTime;
						Vector3 origin = hit.transform.position;
						Vector3 now = hit.point;
						// Distance from the collider centre, signed by which side of the centre
						// the hit lies on in x, and divided by the scaled box width. For example,
						// with a width of 3, a hit 1.5 to the left gives (1.5 - 1.5) / 3 = 0, and
						// a hit 0.75 to the right gives 0.75.
						float point = Vector3.Distance (now, origin);
						int dirX = now.x < origin.x ? -1 : 1;
						point *= dirX;
						float length = hit.collider.GetComponent<BoxCollider> ().size.x * 0.06f;
						per = (length / 2 + point) / length;

						if (hit.collider.name.Equals ("SliderPic")) {

							// Previews the time the progress slider would seek to; for example, a
							// fraction of 0.5 of a 120000 duration gives 60000, which TransTime
							// formats.
							long tapPoint = (long)(per * duration);
							string showText = TextTimeUtil.TransTime (tapPoint);
							lastShowPer = per;

							if (!playPage._t_Time.activeInHierarchy) {
								playPage._t_Time.SetActive (true);
							}
							playPage._t_Time.GetComponent<Text> ().text = showText;

							Vector3 textPos = playPage._t_Time.transform.position;
							textPos.x = now.x;
							playPage._t_Time.transform.position = textPos;
						}

						// Resetting time here means another full two seconds of dwell is needed
						// before the click repeats.
						if (time > 2) {
							time = 0;
							Debug.Log ("SliderClick:" + hit.collider.name);
							switch (hit.collider.transform.name) {
							case "SliderPic":
								SliderPicClick (lastShowPer);
								break;
							case "LightPic":
								SliderLightClick (per);
								break;
							case "VolumePic":
								SliderVolumeClick (per);
								break;
							case "ScenePic":
								SliderSceneClick (per);
								break;
							}
						}
					} 
				} else {
					// First frame on a new object: the dwell starts from zero. In a playing 3D
					// video, looking at a Plane object while not over the mask hides the UI and
					// the pointer.
					time = 0;

					if (isPlay && !isMask && hit.collider.name.StartsWith ("Plane") && playPage.is3DVideo ()) {
						Debug.Log ("JR Mask: Plane");
						playPage.ShowAndHindUI (false);
						playPage.HidePoint ();
					}

				}
				lastHit = hit.collider.gameObject;
			} else {
				// Runs once when the gaze leaves all colliders: for video types above OttVideo the
				// pointer is shown again, and the time label is hidden.
				if (lastHit != null) {
					if (_data._videoType > VideoTypes.OttVideo) {
						playPage.ShowPoint ();
					}
					lastHit = null;
					time = 0;
					playPage._t_Time.SetActive (false);
				}
			}
		}
	}

	#region 详情页事件处理函数

	private void BackClick (GameObject obj)
	{
		fsm.changeState ((uint)GameStateEnum.AppDetailState);
	}

	private void PlayClick (GameObject obj)
	{
		detailPage.EnterMovie ();
		isPlay = true;
	}

	/// <summary>
	/// Downloaded is final. Pause steps back one value and every other state steps forward one, so
	/// the declaration order of VideoStateTypes sets the cycle.
	/// </summary>
	private void StateClick (GameObject obj)
	{
		if (_data._type == VideoStateTypes.Downloaded) {
			return;
		}

		if (_data._type == VideoStateTypes.Pause) {
			_data._type--;
		} else {
			_data._type++;
		}

		if (_data._type == VideoStateTypes.Downloading) {
			isDownload = true;
			StartDownLoad ();
		} else {
			isDownload = false;
		}

		if (_data._type == VideoStateTypes.Pause) {
			StopDownLoad ();
		}
		detailPage.UpdateMode ();
	}

	void StartDownLoad ()
	{

	}

	void StopDownLoad ()
	{

	}

	#endregion

	#region 播放页事件处理函数

	public void VolumeIncClick (GameObject obj)
	{
		// Reads the current step from the device, adds one and writes it back; SetVolume clamps
		// the raw value to the device range.
		int count = GetVolume () + decincCount;

		SetVolume (count);

		playPage.SetVolume (count);
		Debug.Log ("VolumeIncClick" + count);
	}

	public void VolumeDecClick (GameObject obj)
	{
		int count = GetVolume () - decincCount;

		SetVolume (count);

		playPage.SetVolume (count);
		Debug.Log ("VolumeDecClick" + count);
	}

	public void LightIncClick (GameObject obj)
	{
		int count = GetLight () + decincCount;

		SetLight (count);

		playPage.SetLight (count);
		Debug.Log ("LightIncClick" + count);
	}

	public void LightDecClick (GameObject obj)
	{
		int count = GetLight () - decincCount;

		SetLight (count);

		playPage.SetLight (count);
		Debug.Log ("LightDecClick" + count);
	}

	public void PlayBackClick (GameObject obj)
	{
		fsm.changeState ((uint)GameStateEnum.AppDetailState);
	}

	public void PlayBackOnEnter (GameObject obj)
	{
	}

	public void Click_QuickBack_Btn (GameObject obj)
	{
		Debug.Log ("Click_QuickBack_Btn");
		FrontSerail ();
	}

	public void Click_QuickForward_Btn (GameObject obj)
	{
		Debug.Log ("Click_QuickForward_Btn");
		NextSerail ();
	}

	public void Click_PauseAndPlay_Btn (GameObject obj)
	{
		Debug.Log ("Click_PauseAndPlay_Btn");
		// Flips the flag first so the page icon and the player call both follow the new value.
		isPlay = !isPlay;
		playPage.PlayAndPause (isPlay);
		if (isPlay) {
			ContinuePlay ();
		} else {
			PausePlay ();
		}
	}

	/// <summary>
	/// Each mode button passes its VideoTypes value to ChangeMode, which rebuilds the page for that
	/// layout.
	/// </summary>
	public void Click_3DUD_Btn (GameObject obj)
	{
		ChangeMode (VideoTypes.Video3D_Up_Down);
	}

	public void Click_3DRL_Btn (GameObject obj)
	{
		ChangeMode (VideoTypes.Video3D_Left_Right);
	}
	
	public void Click_3DNormal (GameObject obj)
	{
		ChangeMode (VideoTypes.Video3D_Normal);
	}

	public void Click_PanoUD (GameObject obj)
	{
		ChangeMode (VideoTypes.Pano_Up_Down);
	}
	
	public void Click_PanoRL (GameObject obj)
	{
		ChangeMode (VideoTypes.Pano_Left_Right);
	}
	
	public void Click_PanoNormal (GameObject obj)
	{
		ChangeMode (VideoTypes.Pano_Normal);
	}

	//-------------控制栏滑动点击处理-----------------------------

	private void SliderEnter (GameObject obj)
	{
		// Entering or leaving any slider picture raises OnBegin or OnFinish.
		OnBegin ();
	}
	
	private void SliderExit (GameObject obj)
	{
		OnFinish ();
	}

	/// <summary>
	/// Uses the per computed by the most recent raycast in Update.
	/// </summary>
	private void ProgressClick (GameObject obj)
	{
		SliderPicClick (per);
	}
	
	private void VolumeClick (GameObject obj)
	{
		SliderVolumeClick (per);
	}
	
	private void LightClick (GameObject obj)
	{
		SliderLightClick (per);
	}

	private void SliderPicClick (float per)
	{
		// The fraction times duration gives the target; for example, 0.25 of 200000 is 50000,
		// which TextTimeUtil.GetTime converts before seeking. A paused video is resumed.
		long timeCall = (long)(per * duration);
		long realTime = TextTimeUtil.GetTime (timeCall);
		TorbenixLog.LogError ("timecall:" + timeCall + ",realtime:" + realTime);
		_player.SeekTo (realTime);
		if (false == isPlay) {
			isPlay = true;
			playPage.PlayAndPause (isPlay);
			ContinuePlay ();
		}
	}

	private void SliderVolumeClick (float per)
	{
		// For example, a fraction of 0.5 gives (int)7.5 = 7; the cast truncates.
		int index = (int)(per * ItemCount);
		SetVolume (index);
		playPage.SetVolume (index);
	}

	private void SliderLightClick (float per)
	{
		int index = (int)(per * ItemCount); 
		SetLight (index);
		playPage.SetLight (index);
	}

	private void SceneClick (GameObject obj)
	{
		SliderSceneClick (per);
	}

	private void SliderSceneClick (float per)
	{
		// A fraction of 0.5 gives 0, 0.92 gives (int)4.2 = 4, and 0.1 gives (int)-4.0 = -4.
		int index = (int)((per - 0.5f) * SceneItem);
		playPage.SetDistance (index);
	}

	private void FarSceneClick (GameObject obj)
	{
		playPage.FarClick ();
	}

	private void NearSceneClick (GameObject obj)
	{
		playPage.NearClick ();
	}

	private void TimerInit (long ms)
	{
		// The old timer is disabled before it is replaced so it no longer raises Elapsed;
		// AutoReset makes the new one fire every ms milliseconds.
		if (timer != null) {
			timer.Enabled = false; 
		} 
		timer = new Timer (ms); 
		timer.Elapsed += new ElapsedEventHandler (TimeTask); 
		timer.AutoReset = true; 
	}
	
	public void TimeTask (object source, ElapsedEventArgs e)
	{
		needUpdatePlayTime = true;
	}
	
	private void StartTimer ()
	{
		if (timer.Enabled == false) {
			timer.Enabled = true;
		}
	}
	
	private void StopTimer ()
	{
		if (timer.Enabled == true) {
			timer.Enabled = false;
		}
	}

	private void Quite ()
	{
		// Saves first, while curtime, duration and _data still describe the current video.
		// Afterwards playPage is null, which the null checks elsewhere rely on.
		SaveTime ();
		isPlay = false;
		playPage.ExitMovie ();
		_player.ExitPlayer ();
		playPage = null;
		StopTimer ();
	}

	private void SaveTime ()
	{
		// The key is the file path for local files and the resource id otherwise. A position less
		// than 5000 before the end deletes the key so the video starts over next time; any other
		// position is stored as a string. Local files are also reported through SaveLocalVideo.
		if (DataInterchange.Instance.LocalfilePath != string.Empty) {
			if (duration - curtime < 5000) {
				if (PlayerPrefs.HasKey (DataInterchange.Instance.LocalfilePath)) {
					PlayerPrefs.DeleteKey (DataInterchange.Instance.LocalfilePath);
				}
			} else
				PlayerPrefs.SetString (DataInterchange.Instance.LocalfilePath, curtime.ToString ());

			Debug.Log ("Local Save:" + _data.url);
			_appStroeUnity.SaveLocalVideo (_data.url);
		} else {
			if (duration - curtime < 5000) {
				if (PlayerPrefs.HasKey (_data.resoureID.ToString ())) {
					PlayerPrefs.DeleteKey (_data.resoureID.ToString ());
				}
			} else
				PlayerPrefs.SetString (_data.resoureID.ToString (), curtime.ToString ());	
		}
		PlayerPrefs.Save ();
	}

	public void PausePlay ()
	{
		_player.PausePlay ();
		
	}
	
	public void ContinuePlay ()
	{
		_player.ContinuePlay ();
	}

	private void NextSerail ()
	{
		Debug.Log ("Next Start");
		// Returns when the current video is already on top of frontVideos, so repeated calls for
		// the same video do nothing.
		if (frontVideos.Count > 0 && frontVideos.Peek () == _data) {
			return;
		}
		
		SaveTime ();
		
		playPage.SetBackActive (true);
		
		frontVideos.Push (_data);
		
		isPlay = false;
		playPage.PlayAndPause (true);
		
		_player.ExitPlayer ();
		// Order of sources: a video left by going back, then the related-video request for a local
		// file, then the first recommendation id, and otherwise a return to the detail state.
		if (backVideos.Count > 0) {
			Debug.Log ("Next backVideo");
			_data = backVideos.Pop ();
			DataInterchange.Instance.SetConst (_data.url, _data._videoType);
			DataInterchange.Instance.resourceid = _data.resoureID;
			if (playPage != null) {
				Debug.Log ("Next playPage!=null");
				playPage.ChangeData (_data);
				if (!playPage.isSame) {
					playPage.Close ();
				}
			}
			InitPlayPage ();
		} else if (DataInterchange.Instance.LocalfilePath != string.Empty) {
			Debug.Log ("Next Localfile");
			_appStroeUnity.CallRelateVideoPath (DataInterchange.Instance.LocalfilePath);
		} else if (_data.recommend.Count > 0) {
			Debug.Log ("Next Recommend");
			DataInterchange.Instance.resourceid = int.Parse (_data.recommend [0]);
			RequestVideoInfo ();
		} else {
			Debug.Log ("Next--HomePage");
			fsm.changeState ((uint)GameStateEnum.AppDetailState);
		}
	}

	private void FrontSerail ()
	{
		// Needs at least one earlier video, and skips when the current one was just pushed.
		if (frontVideos.Count == 0) {
			return;
		}
		if (backVideos.Count > 0 && backVideos.Peek () == _data) {
			return;
		}	
		backVideos.Push (_data);
		isPlay = false;
		playPage.PlayAndPause (true);
		_player.ExitPlayer ();
		if (frontVideos.Count > 0) {
			// Stores the position under the URL for local files or the resource id otherwise, with
			// no near-end check.
			PlayerPrefs.SetString (DataInterchange.Instance.LocalfilePath != string.Empty ? _data.url : _data.resoureID.ToString (), curtime.ToString ());

			_data = frontVideos.Pop ();
			DataInterchange.Instance.SetConst (_data.url, _data._videoType);
			DataInterchange.Instance.resourceid = _data.resoureID;
			if (playPage != null) {
				playPage.ChangeData (_data);
				if (!playPage.isSame) {
					playPage.Close ();
				}
			}
			
			InitPlayPage ();
		}
		// The back button is disabled once no earlier video remains.
		if (frontVideos.Count == 0) {
			playPage.SetBackActive (false);
		}
	}

	private void updatePlayTime ()
	{
		curtime = _player.GetCurrentPosition ();
		duration = _player.GetDuration ();
		// SetTime returns the played fraction; the end is reached only when both the fraction is
		// at least 1 and the position has reached the duration.
		percent = playPage.SetTime (curtime, duration);
		if (percent >= 1 && curtime >= duration) {
			//play over
			NextSerail ();
			Debug.Log ("play over~~~~~~~~!");
		}

	}
	
	//蒙版绑定
	private void EnterMask (GameObject obj)
	{
		playPage.ShowAndHindUI (true);
		playPage.ShowPoint ();
		StopHidePlayerController ();
		isMask = true;
	}
	
	private void EnterMask1 (GameObject obj)
	{
		// 3D videos hide the UI at once; other videos start the two-second countdown.
		if (playPage.is3DVideo ()) {
			playPage.ShowAndHindUI (false);
		} else
			StartHidePlayerController ();
		isMask = false;
	}

	private void EnterMask2 (GameObject obj)
	{
		StopHidePlayerController ();
	}

	#endregion

	private void ChangeMode (VideoTypes type)
	{
		// Called with the old and the new type before _data changes, which lets the page set
		// isSame; the page is closed only when isSame is false.
		playPage.SetSameValue ((int)_data._videoType, (int)type);
		_data.SetVideoType (type);

		// For local files, the new mode is saved as a resource-type string through
		// SaveMediaRecent.
		if (DataInterchange.Instance.LocalfilePath != string.Empty) {
			string strmodel = string.Empty;

			VideosDataHelper.GetResourceType ((int)_data._videoType, ref strmodel);

			Debug.Log ("Save Mode :" + _data.url + "Type:" + strmodel + "videotype:" + (int)_data._videoType);
			_appStroeUnity.SaveMediaRecent (_data.url, strmodel);
		}

		
		Debug.Log ("Save Mode  Same~~~~ :" + playPage.isSame);
		if (!playPage.isSame) {
			playPage.Close ();
		}

		doChange ();
	}

	private void doChange ()
	{
		// Keeps the current position and reapplies brightness, volume, name and event bindings
		// before the player switches mode.
		playPage.SetMode (curtime, duration);
		playPage.SetLight (GetLight ());
		playPage.SetVolume (GetVolume ());
		playPage.InitName ();
		
		BindPlayEvent ();

		_player.ChangeMode ((int)_data._videoType);
	}

	private void RequestVideoInfo ()
	{
		// Remote videos reply later through IsVideoInfoReady; local files are set up at once.
		if (DataInterchange.Instance.LocalfilePath == string.Empty) {
			Debug.Log ("Video~~~: " + DataInterchange.Instance.resourceid);
			_appStroeUnity.callVideoDetailInfo (DataInterchange.Instance.resourceid);
		} else {
			LocalVideoInit ();
		}
	}

	public void IsVideoInfoReady (string json)
	{
		// A null result returns to the detail state. Otherwise, URL and id are taken from
		// DataInterchange rather than from the JSON.
		VideosData data = VideosDataHelper.CreateVideosData (json);
		if (data == null) {
			fsm.changeState ((uint)GameStateEnum.AppDetailState);
			Debug.Log ("Video Fail");
			return;
		}
		_data = data;
		_data.url = DataInterchange.Instance.PlayPath;
		_data.resoureID = DataInterchange.Instance.resourceid;
		if (playPage != null) {
			playPage.ChangeData (_data);
			if (!playPage.isSame) {
				playPage.Close ();
			}
		}
		Debug.Log ("trace : 44444");
		InitPlayPage ();
		Debug.Log (_data._videoType);
	}

	public void IsLocalVideoReady (string json)
	{
		if (VideosDataHelper.LocalVideoData (json)) {
			LocalVideoInit ();
		} else {
			fsm.changeState ((uint)GameStateEnum.AppDetailState);
		}
	}

	public void SystemVolumeChange (int value)
	{
		// The passed value is ignored; the step is read back from the device instead.
		playPage.SetVolume (GetVolume ());
	}

	private void RequastPic ()
	{

	}

	private void IsRecommendPicReady ()
	{

	}

	private float getCurPro ()
	{
		return 0f;
	}
	
	private float getTotalPro ()
	{
		return 1f;
	}

	#region 相关绑定的事件
	private void BindDetailEvent ()
	{
		// The handlers are assigned with =, so binding again replaces them instead of stacking
		// them.
		EventTriggerListener.Get (detailPage.backButton).onClick = BackClick;
		EventTriggerListener.Get (detailPage.playButton).onClick = PlayClick;
		EventTriggerListener.Get (detailPage.stateChangeButton).onClick = StateClick;
	}

	private void BindPlayEvent ()
	{
		EventTriggerListener.Get (playPage._b_QuickBack).onClick = Click_QuickBack_Btn;
		EventTriggerListener.Get (playPage._b_QuickForward).onClick = Click_QuickForward_Btn;
		EventTriggerListener.Get (playPage._b_PauseAndPlay).onClick = Click_PauseAndPlay_Btn;
		EventTriggerListener.Get (playPage._b_3DUD).onClick = Click_3DUD_Btn;
		EventTriggerListener.Get (playPage._b_3DLR).onClick = Click_3DRL_Btn;
		EventTriggerListener.Get (playPage._b_3DNormal).onClick = Click_3DNormal;
		EventTriggerListener.Get (playPage._b_PanoUD).onClick = Click_PanoUD;
		EventTriggerListener.Get (playPage._b_PanoLR).onClick = Click_PanoRL;
		EventTriggerListener.Get (playPage._b_PanoNormal).onClick = Click_PanoNormal;
		//蒙版（进入关闭）
		EventTriggerListener.Get (playPage._mask).onEnter = EnterMask;
		EventTriggerListener.Get (playPage._mask1).onEnter = EnterMask1;
		if (playPage._mask2 != null) {
			EventTriggerListener.Get (playPage._mask2).onEnter = EnterMask2;
		}
		
		EventTriggerListener.Get (playPage._b_LightDec).onClick = LightDecClick;
		EventTriggerListener.Get (playPage._b_LightInc).onClick = LightIncClick;
		EventTriggerListener.Get (playPage._b_VolumeInc).onClick = VolumeIncClick;
		EventTriggerListener.Get (playPage._b_VolumeDec).onClick = VolumeDecClick;

		if (playPage._b_Play != null) {
			EventTriggerListener.Get (playPage._b_Play).onClick = Click_PauseAndPlay_Btn;
		}
		if (playPage._b_Back360 != null)
		{
			EventTriggerListener.Get(playPage._b_Back360).onClick = PlayBackClick;
			EventTriggerListener.Get(playPage._b_Back360).onEnter = PlayBackOnEnter;
		}
		EventTriggerListener.Get(playPage._b_Back).onClick = PlayBackClick;
		

		EventTriggerListener.Get (playPage.sliderPic).onEnter = SliderEnter;
		EventTriggerListener.Get (playPage.sliderPic).onExit = SliderExit;
		EventTriggerListener.Get (playPage.sliderPic).onClick = ProgressClick;
		
		EventTriggerListener.Get (playPage.sliderVolumePic).onEnter = SliderEnter;
		EventTriggerListener.Get (playPage.sliderVolumePic).onExit = SliderExit;
		EventTriggerListener.Get (playPage.sliderVolumePic).onClick = VolumeClick;
		
		EventTriggerListener.Get (playPage.sliderLightPic).onEnter = SliderEnter;
		EventTriggerListener.Get (playPage.sliderLightPic).onExit = SliderExit;
		EventTriggerListener.Get (playPage.sliderLightPic).onClick = LightClick;
		
		// The distance slider and the near/far buttons are only bound for 3D videos.
		if (playPage.is3DVideo ()) {
			EventTriggerListener.Get (playPage.sliderScenePic).onEnter = SliderEnter;
			EventTriggerListener.Get (playPage.sliderScenePic).onExit = SliderExit;
			EventTriggerListener.Get (playPage.sliderScenePic).onClick = SceneClick;

			EventTriggerListener.Get (playPage._b_FarScene).onClick = FarSceneClick;
			EventTriggerListener.Get (playPage._b_NearScene).onClick = NearSceneClick;
		}
		Debug.Log ("BindEnd");
	}
	#endregion

	private void InitDetailPage ()
	{
		detailPage = new VideoDetailPage (_data);
		detailPage.Init ();
		BindDetailEvent ();
	}

	private void InitPlayPage ()
	{
		InitPlay ();
	}

	private void InitPlay ()
	{
		// The page is created once and reused across videos; EnterMovie fills _player by
		// reference.
		if (playPage == null) {
			Debug.Log ("trace : 55555");
			playPage = new VideoPlayPage (_data);
			playPage.EnterMovie (ref  _player);
		}
		Debug.Log ("trace : 66666");
		_player.Init ();
		
		playPage.SetMode (0, duration);
		playPage.SetVolume (GetVolume ());
		playPage.SetLight (GetLight ());
		playPage.InitName ();
		BindPlayEvent ();
		
		// The timer is created and started only once per state instance.
		if (timer == null) {
			TimerInit (1000);
			StartTimer ();
		}
		_player.IsAutoPlay = true;
		isPlay = true;
		_player.StartPlay ();
	}

	//本地视频处理
	private void LocalVideoInit ()
	{
		string LocalfilePath = DataInterchange.Instance.LocalfilePath;

		int type = 0;
		VideosDataHelper.GetVideoType (DataInterchange.Instance.Lv_resourceType, ref type);

		Debug.Log ("Local --------------" + LocalfilePath + "   Type:" + type + " Lv_resourceType:" + DataInterchange.Instance.Lv_resourceType);

		DataInterchange.Instance.SetConst (LocalfilePath, (VideoTypes)type);
		// int.MaxValue is used as the id of a local video.
		_data = new VideosData (int.MaxValue);

		_data.SetVideoType ((VideoTypes)type);
		_data.SetVideoStateType (VideoStateTypes.Local);

		_data.url = LocalfilePath;
		string tname = LocalfilePath.Substring (LocalfilePath.LastIndexOf ("/") + 1);
		_data.videoName = tname.Substring (0, tname.LastIndexOf ("."));
		if (playPage != null)
			playPage.ChangeData (_data);
		InitPlayPage ();
	}

	private int GetLight ()
	{
		Debug.Log ("Light Get:" + _appStroeUnity.GetCurBright ());
		// Maps brightness 0..255 to a step, e.g. 128 / 255 * 15 = 7.5, truncated to 7.
		return (int)(((float)_appStroeUnity.GetCurBright () / 255) * ItemCount);
	}

	private void SetLight (int step)
	{
		Debug.Log ("Light Set:" + Mathf.Clamp ((int)((step / (float)ItemCount) * 255), 0, 255));
		// Inverse mapping, e.g. step 7 gives 7 / 15 * 255 = 119, clamped to 0..255.
		_appStroeUnity.SetBright (Mathf.Clamp ((int)((step / (float)ItemCount) * 255), 0, 255));
	}

	private int GetVolume ()
	{
		int maxV = _appStroeUnity.GetMaxVolume ();
		// For example, volume 8 of a maximum of 15 gives step 8.
		return (int)(((float)_appStroeUnity.GetCurVolume () / maxV) * ItemCount);
	}

	private void SetVolume (int step)
	{
		int maxV = _appStroeUnity.GetMaxVolume ();
		_appStroeUnity.SetCurVolume (Mathf.Clamp ((int)((step / (float)ItemCount) * _appStroeUnity.GetMaxVolume ()), 0, maxV));
	}

	public void ResetPlayPageUIIsShow (bool isFromHeadClick)
	{
		if (playPage != null) {
			// A head click clears uiIsShow only while an auto-hide is pending; any other caller
			// always clears it.
			if (isFromHeadClick) {
				if (needToHidePlayerController) {
					playPage.uiIsShow = false;
				}
			} else {
				playPage.uiIsShow = false;
			}
		}
	}

	public void ShowVideoPlayerActionBar (bool isFromHeadClick)
	{
		
		Debug.Log ("VideoState ShowVideoPlayerActionBar's playPage: " + (playPage == null));
		
		//当播放页面UI已经显示了，则不重复显示，即相当于不再重复处理命令
		if (playPage != null && playPage.uiIsShow) {
			return;
		}
		// EnterMask1 starts the hide countdown and EnterMask then cancels it, so the controls end
		// up shown with no hide pending.
		if (playPage != null && !playPage.is3DVideo ()) {
			EnterMask1 (playPage._mask1);
			playPage.LookCamera (isFromHeadClick);
			EnterMask (playPage._mask);
		}
	}

	public void ShowVideoPlayerActionBar2 ()
	{
		if (playPage != null && !playPage.is3DVideo ()) {
			EnterMask1 (playPage._mask1);
			playPage.LookCamera2 ();
			EnterMask (playPage._mask); 
		}
	}

	public void QuickForward()
	{
		if (isPlay == false && this._player == null) {
			return;
		}
		
		long currentPosition = this.curtime;
		// Jumps 10000 ahead within 0..duration, e.g. 55000 with a duration of 60000 gives 60000.
		currentPosition = System.Convert.ToInt64 (Mathf.Clamp (currentPosition + 10000L, 0, duration));
		this._player.SeekTo (currentPosition);
	}
	
	
	public void QuickBack()
	{
		if (isPlay == false && this._player == null) {
			return;
		}
		
		long currentPosition = this.curtime;
		// Jumps 10000 back, stopping at 0.
		currentPosition = System.Convert.ToInt64 (Mathf.Clamp (currentPosition - 10000L, 0 , duration));
		this._player.SeekTo (currentPosition);
	}
	
	public void FetchSoundVolumeAndUpdate ()
	{
		if (playPage == null)
			return;
		counter++;
		// The page is updated only when the step differs from the last one read, which picks up
		// volume changes made outside the player.
		if (counter >= SOUND_VOLUME_CHECK_FREQUENCE) {
			counter = 0;
			int tempVolume = GetVolume ();
			Debug.Log("FetchSoundVolumeAndUpdate's volume: " + tempVolume);
			if (tempVolume != lastSoundVolume) {
				lastSoundVolume = tempVolume;
				playPage.SetVolume (tempVolume);
			}
		}
	}
	
	
	private void StartHidePlayerController ()
	{
		// Only the first call records the start time; later calls leave the running countdown
		// alone.
		if (!needToHidePlayerController) {
			needToHidePlayerController = true;
			this.hidePlayerControllerCounter = Time.realtimeSinceStartup;
		}
	}
	
	private void StopHidePlayerController ()
	{
		if (needToHidePlayerController) {
			needToHidePlayerController = false;
			this.hidePlayerControllerCounter = 0.0f;
		}
	}
	
	private void HidePlayerController ()
	{
		// 2D videos only.
		if (playPage != null && !playPage.is3DVideo ()) {
			playPage.ShowAndHindUI (false);
			playPage.HidePoint ();
		}
	}

}
