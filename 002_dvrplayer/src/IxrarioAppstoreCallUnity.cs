/*
 * Routes notices from the native side to whatever state the shared FSMStateMachine is in when each
 * notice arrives. A forwarding handler reads the current state, checks its type and passes the
 * json or value on. Store, game, download and local-video notices go to MainPageState. Video
 * detail, related path and volume notices go to VideoState. A notice that arrives while a
 * different state is active is dropped. FSM is assigned in Start, so handlers rely on Start having
 * run first.
 */
using UnityEngine;

/**
 * 【ネイティブ実装用】
 * ネイティブ側からUnityへの通知を受け取る
 */
public class IxrarioAppstoreCallUnity : MonoBehaviour
{

	private GameObject storeListUI;  
	private GameObject storeDownloadManagerListUI;  
	private GameObject videoPlaneUI;  
	private GameObject detailUI;
	protected FSMStateMachine FSM;
	// Use this for initialization
	void Start (){
		// The state machine comes from the ClientDaemon singleton. Handlers read its current state
		// on every call instead of caching it, so a notice always follows the state that is active
		// at that moment.
		FSM = SingletonMonoBehaviour<ClientDaemon>.Instance.stateMachine;
		// GameObject.Find returns null when no active object in the scene has this name.
		storeListUI=GameObject.Find("STORE_LIST_UI");
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void noticHomeInfo (string json)
	{
		// If the user has already left the main page, the is check fails and the json is discarded
		// without being stored.
		FSMState state=FSM.getCurState ();
		if (state is MainPageState) {
			(state as MainPageState).noticHomeInfo (json);
		}
	}

	public void noticeResourceImage (string json)
	{
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeResourceImage (json);
		}
	}

	public void noticeLocalVideoThumbs(string json){
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeLocalVideoThumbs (json);
		}
	}

	public void noticeDataTypeSize (string json)
	{
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeDataTypeSize (json);
		}
	}

	//アプリ・短編新着
	public void noticeDataTypeResources (string json)
	{
		// The end time here pairs with the start log in AppStoreUnity.callDataTypeResources.
		Debug.Log ("callDataTypeResources end : " + Time.realtimeSinceStartup);
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeDataTypeResources (json);
		}
	}

	public void noticeVideoList (string json)
	{
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeVideoList (json);
		}
	}
		
	public void noticeVideoDetailInfo (string json)
	{
		FSMState state = FSM.getCurState (); 
		 Debug.Log("Video~~ : noticeVideoDetailInfo");
		// Video detail goes to VideoState.IsVideoInfoReady, so it is handled only while the video
		// state is current.
		if (state is VideoState) {
			(state as VideoState).IsVideoInfoReady (json);
		}

	}

	// 相关视频路径通知（video）
	public void noticeRelateVideoPath (string json)
	{
		FSMState state = FSM.getCurState (); 
		Debug.Log("Video~~ : noticeRelateVideoPath");
		if (state is VideoState) {
			(state as VideoState).IsLocalVideoReady (json);
		}
	}

	// 系统音量变化
	public void noticeVolumeValueChange(int value){
		// The volume arrives as an int, not json, and reaches VideoState.SystemVolumeChange only
		// during playback.
		FSMState state = FSM.getCurState (); 
		Debug.Log("Video~~ : noticeVolumeValueChange");
		if (state is VideoState) {
			(state as VideoState).SystemVolumeChange (value);
		}
	}

	// 游戏列表
	public void noticeGameList (string json)
	{

		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeGameList (json);
		}
	}

	// 游戏总数
	public void noticeGameInfoSize (string json)
	{
 

		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeGameInfoSize (json);
		}
	}

	// 游戏列表（サイズ指定）
	public void noticeGameInfo (string json)
	{

		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeGameInfo (json);
		}
	}

	// 下载中项目信息
	public void noticeDownloadingItemInfo (string json)
	{
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeDownloadingItemInfo (json);
		}
	}

	// 本机视频总数
	public void noticeLocalVideoSize (string json)
	{
		// Pairs with the start log in AppStoreUnity.callLocalVideoSize.
		Debug.Log ("callLocalVideoSize end: " + Time.realtimeSinceStartup);
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeLocalVideoSize (json);
		}
	}

	// 本机视频列表
	public void noticeLocalVideoInfo (string json)
	{
		// Pairs with the start log in AppStoreUnity.callLocalVideoInfo.
		Debug.Log ("callLocalVideoInfo end: " + Time.realtimeSinceStartup);
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeLocalVideoInfo (json);
		}
	}

	// 已下载游戏数据统计
	public void noticeDownloadedGameInfoSize (string json)
	{

		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeDownloadedGameInfoSize (json);
		}
	}

	// 已下载游戏信息页面指定サイズ、下载游戏列表
	public void noticeDownloadedGameInfo (string json)
	{
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeDownloadedGameInfo (json);
		}
	}

	// 已下载视频数据统计
	public void noticeDownloadedVideoSize (string json)
	{
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeDownloadedVideoSize (json);
		}
	}

	// 已下载视频信息页面指定サイズ、下载视频列表
	public void noticeDownloadedVideoInfo (string json)
	{
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeDownloadedVideoInfo (json);
		}
	}

	// 按Mark统计的视频总数
	public void noticeVideoListMarkSize (string json)
	{
		// Logs the whole json payload before routing it.
		Debug.Log ("noticeVideoListMarkSize json : " + json);
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeVideoListMarkSize (json);
		}
	}

	// 按Mark指定的视频列表
	public void noticeVideoListMark (string json)
	{

		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeVideoListMark (json);
		}
	}

	// 按Mark统计的游戏总数
	public void noticeGameListMarkSize (string json)
	{

		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeGameListMarkSize (json);
		}
	}

	// 按Mark指定的游戏列表
	public void noticeGameListMark (string json)
	{
		FSMState state = FSM.getCurState (); 
		if (state is MainPageState) {
			(state as MainPageState).noticeGameListMark (json);
		}
	}

	public void noticeResouresSizeReady ()
	{  
		TorbenixLog.LogError ("noticeResouresSizeReady");
		FSMState state = FSM.getCurState (); 
	}

	public void noticeVideoListReady ()
	{  
		TorbenixLog.LogError ("noticeVideoListReady");
		FSMState state = FSM.getCurState (); 
	}

	public void noticeAppListReady ()
	{  
		TorbenixLog.LogError ("noticeAppListReady");
		FSMState state = FSM.getCurState (); 
	}

	public void noticeQueryDownloadList (string json)
	{  
		TorbenixLog.LogError ("noticeQueryDownloadList");
		FSMState state = FSM.getCurState (); 
	}

	public void noticeLocalResourceSizeReady (string json)
	{ 
		Debug.Log ("noticeLocalResourceSizeReady---");
		FSMState state = FSM.getCurState (); 
	}

	public void noticeLocalResouresReady ()
	{ 
		Debug.Log ("noticeLocalResouresReady---");
		FSMState state = FSM.getCurState (); 
	}
}
