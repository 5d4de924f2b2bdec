/*
 * Gives Unity code one component through which every app-store, download, media and device request
 * reaches a single IxrarioUnityAppstorePlugin instance. Each public method forwards its arguments
 * to the plugin unchanged and returns whatever the plugin returns. Many request names pair with a
 * notice handler in IxrarioAppstoreCallUnity, such as callHomeInfo with noticHomeInfo, and replies
 * arrive through those handlers. Two naming styles sit side by side: lower-case call methods and
 * capitalised Request/Get methods. Some wrapper names differ from the plugin method they reach.
 */
using UnityEngine;

public class AppStoreUnity: MonoBehaviour {

	private IxrarioUnityAppstorePlugin plugin;
	/// <summary>
	/// Builds the plugin on first use and keeps that one instance for the component's lifetime, so
	/// every wrapper below shares the same plugin object.
	/// </summary>
	private IxrarioUnityAppstorePlugin Plugin{
		get{
			if (plugin == null) {
				plugin = new IxrarioUnityAppstorePlugin ();
			}
			return plugin;
		}
	}

	public void callHomeInfo(){
		Plugin.callHomeInfo ();
	}

	public void callResourceImage(string Urls){
		Plugin.callResourceImage (Urls);
	}
	public void callLocalVodeoThumbs(string json){
		Plugin.callLocalVodeoThumbs (json);
	}

	public void callDataTypeSize(int typeid){
		Plugin.callDataTypeSize (typeid);
	}

	public void callDataTypeResources(int typeId, int offset, int size){
		// The start time logged here pairs with the end time logged in
		// IxrarioAppstoreCallUnity.noticeDataTypeResources, so the two lines give the round-trip
		// time of this request.
		Debug.Log ("callDataTypeResources start : " + Time.realtimeSinceStartup);
		Plugin.callDataTypeResources (typeId, offset, size);
	}

	public void callVideoList(int resourceid, int offset, int size){
		Plugin.callVideoList (resourceid, offset, size);
	}

	public void callGameList(int resourceid, int offset, int size){
		Plugin.callGameList (resourceid, offset, size);
	}

	public void callGameDetailInfo(int id){
		Plugin.callGameDetailInfo (id);
	}

	public void callGameInfoSize(){
		Plugin.callGameInfoSize ();
	}

	public void callVideoDetailInfo(int resourceid){
		Plugin.callVideoDetailInfo (resourceid);
	}

	public void callGameInfo(int offset, int size){
		Plugin.callGameInfo (offset, size);
	}

	public void download(int resourceid){
		Plugin.download (resourceid);
	}

	public void getStatus(int resourceid, string type, string packageName){
		Plugin.getStatus (resourceid, type, packageName);
	}

	public void callDownloadItemProgress(){
		Plugin.callDownloadItemProgress ();
	}

	public string getLocalLanguage(){
		return Plugin.getLocalLanguage ();
	}

	public void FinishUntiy(){
		Plugin.FinishUntiy ();
	}

	/*
	 *　本機動画取得のための呼出API
	 */ 
	public void callLocalVideoSize ()
	{
		// Pairs with the end log in noticeLocalVideoSize to time the local video count request.
		Debug.Log ("callLocalVideoSize start : " + Time.realtimeSinceStartup);
		Plugin.callLocalVideoSize ();
	}

	public void callLocalVideoInfo (int offset, int size)
	{
		// Pairs with the end log in noticeLocalVideoInfo to time the local video page request.
		Debug.Log ("callLocalVideoInfo start : " + Time.realtimeSinceStartup);
		Plugin.callLocalVideoInfo (offset, size);
	}

	public void callDownloadedGameInfoSize(){
		Plugin.callDownloadedGameInfoSize ();
	}
	
	public void callDownloadGameInfo(int offset, int size){
		Plugin.callDownloadGameInfo (offset, size);
	}

	public void callDownloadedVideoSize(){
		Plugin.callDownloadedVideoSize ();
	}

	public void callDownloadedVedioInfo(int offset, int size){
		Plugin.callDownloadedVedioInfo (offset, size);
	}

	public void pauseDownload(string url){
		Plugin.pauseDownload (url);
	}

	public void resumeDownload(int resourceIdres){
		Plugin.resumeDownload (resourceIdres);
	}

	public void startApp(string packageName){
		Plugin.startApp (packageName);
	}

	public void startToAppStore(){
		Plugin.startToAppStore ();
	}

	public void callVideoListByMarkSize (int mark)
	{
		Plugin.callVideoListByMarkSize (mark);
	}

	public void callVideoListByMark (int mark, int offset, int size)
	{
		Plugin.callVideoListByMark (mark, offset, size);
	}

	public void callGameListByMarkSize (int mark)
	{
		Plugin.callGameListByMarkSize (mark);
	}

	public void callGameListByMark (int mark, int offset, int size)
	{
		Plugin.callGameListByMark (mark, offset, size);
	}

	public void callKindSize (int curID)
	{
		Plugin.callKindSize (curID);
	}

	public void callKindItem (string value)
	{
		Plugin.callKindItem (value);
	}

	public void callBannerSize ()
	{
		Plugin.callBannerSize ();
	}

	public void callBannerInfo (int offset, int size)
	{
		Plugin.callBannerInfo (offset, size);
	}

	// 	V2 start

	public void callResourceTypeSize (int type, int kindid)
	{
		Plugin.callResourceTypeSize (type, kindid);
	}

	public void callResourceInfo (int type, int kindid, int offset, int size)
	{
		Plugin.callResourceInfo (type, kindid, offset, size);
	}

	public void callResourceURL (string json)
	{
		Plugin.callResourceURL (json);
	}

	/*
	 * 从 appstore跳转过来的时候，
	 *　int:0-默认启动视频轮播列表
	 *　int:1-启动视频轮播列表，并直接播放当前视频
	 *　int:2-显示本地视频轮播列表
	 */
	public string[] callJumpInfo ()
	{
		return Plugin.callJumpInfo ();
	}

	public void setJumpToPlayVideo (bool jump)
	{
		Plugin.setJumpToPlayVideo (jump);
	}
	// new API
	public void RequestResSizeWithMark (object[] value)
	{
		// The object array goes to the plugin as is, and nothing here checks its length or element
		// types. The same holds for the other object[] Request methods below.
		Plugin.RequestResSizeWithMark (value);
	}
	
	public void RequestVideoList (object[] value)
	{
		Plugin.RequestVideoList (value);
	}
	public string GetVideoList ()
	{
		return Plugin.GetVideoList ();
	}
	
	public void RequestResSize (object[] value)
	{
		Plugin.RequestResSize (value);
	}
	public string GetResourceSize ()
	{
		return Plugin.GetResourceSize ();
	}
	
	public string GetStatus (string url)
	{
		// Passes null as the plugin's second argument, so callers of this wrapper can supply only
		// the url.
		return Plugin.GetStatus (url, null);
	}

	public void RequestAppList (object[] value)
	{
		Plugin.RequestAppList (value);
	}

	public string GetAppList ()
	{
		return Plugin.GetAppList ();
	}

	public string GetDowloadItemsInfo ()
	{
		// Reaches the plugin's QueryDownloadList, so the names differ between the two layers.
		return Plugin.QueryDownloadList ();
	}

	public void RequestLocalResourseSize ()
	{
		Plugin.RequestLocalResSize ();
	}

	public void RequestLocalVideoList (object[] value)
	{
		Plugin.RequestLocalVideoList (value);
	}

	public string GetLocalVideoList ()
	{
		// Forwards to the plugin method spelled GetLoalVideoList.
		return Plugin.GetLoalVideoList ();
	}

	public void Download (string id)
	{
		Plugin.Download (id);
	}
	// ダウンロード一時停止
	public void PauseDownload (string url)
	{
		Plugin.PauseDownload (url);
	}
	// ダウンロー開始再開
	public void ResumeDownload (string id)
	{
		Plugin.ResumeDownload (id);
	}

	public void OpenApp (string packname)
	{
		Plugin.OpenApp (packname);
	}

	public void InstallApp (string path, string signutres)
	{
		Plugin.InstallApp (path, signutres);
	}

	public string RefreshDownloadingInfo ()
	{
		// Returns the plugin's GetDownloadingItemRefleshInfo string, the data behind the
		// downloading-list refresh.
		return Plugin.GetDownloadingItemRefleshInfo ();
	}

	public void RequestDownloadInfoList ()
	{
		// Forwards to the plugin method spelled RquestQueryDownloadList.
		Plugin.RquestQueryDownloadList ();
	}

	public void RequestDownloadingInfoList ()
	{
		Plugin.RequestQueryDownloadingItemRefleshInfo ();
	}

	/// <summary>
	/// packageName defaults to null, so callers can omit it and the plugin then receives null.
	/// </summary>
	public void RequestDownloadStatus (string id, string type, string packageName = null)
	{
		Plugin.RequestDownloadStatus (id, type, packageName);
	}

	public void StartAppstoreToInstall ()
	{
		Plugin.StartAppstoreToInstall ();
	}

	public string[] GetJumpInfo ()
	{
		return Plugin.GetJumpInfo ();
	}

	public void SetJumpToPlayVideo (bool jump)
	{
		Plugin.SetJumpToPlayVideo (jump);
	}

	/**
	 *　unityゲームの終了
	 */
	public void RequestFinishUnity ()
	{
		// Calls the same plugin method as FinishUntiy, so either wrapper has the same effect.
		Plugin.FinishUntiy ();
	}

	/**
	 * 获取当前系统（项目）音量
	 */
	public int GetMaxVolume ()
	{
		return Plugin.GetMaxVolume ();
	}

	public int GetCurVolume ()
	{
		return Plugin.GetCurVolume ();
	}

	public void  SetCurVolume (int volume)
	{
		Plugin.SetCurVolume (volume);
	}

	/**
	 * 获取当前系统（项目）亮度
	 */
	public int GetCurBright ()
	{
		return Plugin.GetCurBright ();
	}

	public void  SetBright (int light)
	{
		// Forwards to the plugin's SetCurBright, the setter that pairs with GetCurBright.
		Plugin.SetCurBright (light);
	}

	/*
	 * 保存最后观看的本地视频
	 * */ 
	public void SaveLocalVideo (string url)
	{
		// Forwards to the plugin's SaveLocalVideoLastPlay with the url unchanged.
		Plugin.SaveLocalVideoLastPlay (url);
	}
	/*
	 * mediaに最近視聴履歴をsaveする
	 */
	public void SaveMediaRecent (string url, string resourceType)
	{
		Plugin.SaveMediaRecent (url, resourceType);
	}

	/*
	 * 获取相关视频路径
	 */ 
	public void CallRelateVideoPath (string url)
	{
		Plugin.CallRelateVideoPath (url);
	}

	/**
	 * 获取Unity场景距离
	 */ 
	public float[] GetUnitySceneDistance ()
	{
		// Returns the plugin's array as is, and its length is decided by the plugin.
		return Plugin.GetUnitySceneDistance ();
	}
}
