/*
 * Forwards app-store, download, local-media and device-setting requests from Unity to a Java
 * class, and reads results back from it. Nearly every call goes through the lazily created
 * UnityAppstore object and AndroidCall.CallStaticMethod, with a boxed argument array whose length,
 * order and types must match the Java method's signature. Lists are requested in two steps: a Size
 * call with no paging arguments, then paged calls that take an offset and a size. Request methods
 * return nothing, and the Get..., Query... and volume or brightness methods pull the answer back
 * from separate Java getters. Jump info and the jump flag go to the current Android activity
 * instead.
 */
using UnityEngine;

public class IxrarioUnityAppstorePlugin {

	/// <summary>
	/// Handle to the Java object built from classname; it stays null until UnityAppstore is first
	/// read, and that one handle then serves every call in this instance.
	/// </summary>
	AndroidJavaObject unityAppstore;
	/// <summary>
	/// Fully qualified Java class name handed to AndroidCall.Create, so changing it redirects every
	/// call that goes through UnityAppstore.
	/// </summary>
	string classname = "com.obronor.apptounity.app.AppUnityInterface_new";


	#region 公共
	//获取手机上下文对象
	public AndroidJavaObject GetActivity() {
		
		// Reads UnityPlayer.currentActivity fresh on each call instead of caching it; the class
		// handle is disposed right away, and the returned activity handle is what the volume,
		// brightness, store and jump calls pass to Java.
		AndroidJavaClass unityPlay = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlay.GetStatic<AndroidJavaObject>("currentActivity");
		unityPlay.Dispose();
		return activity;
		
	}

    /// <summary>
    /// Lazy accessor: the first read creates the Java object, and every later read returns the same
    /// handle, so no method here needs its own null check.
    /// </summary>
    AndroidJavaObject UnityAppstore
    {
        get
        {

            if (unityAppstore == null)
            {
                unityAppstore = AndroidCall.Create(classname);
            }
            return unityAppstore;
        }
    }


	#endregion

    /*--------------------------------------应用配置信息相关------------------------------------*/


	//开始获取首页信息
	public void  callHomeInfo()
    {
		Debug.Log("callHomeInfo=====================================");
        AndroidCall.CallStaticMethod(UnityAppstore, "callHomeInfo");
	}



	//请求Banner图片urls:包含的图片地址
	public void callResourceImage(string Urls)
    {

		Debug.Log("callResourceImage=====================================  url : " + Urls  );
        // Null or empty URL lists stop here after the log line, so callResourceImage reaches Java
        // only with a non-empty string.
        if(Urls == null || Urls == string.Empty )
        {
            return;
        }
        AndroidCall.CallStaticMethod(UnityAppstore, "callResourceImage", new object[] { Urls });

	}





    /*--------------------------------------本地视频或者视频列表相关------------------------------------*/


	//读取本地视频 : json : byteArray
	public void callLocalVodeoThumbs(string json)
	{


		Debug.Log("callLocalVodeoThumbs=====================================");

        // Unlike callResourceImage, the json string goes to Java without a null or empty check.
        AndroidCall.CallStaticMethod(UnityAppstore, "callLocalVodeoThumbs", new object[] { json });

    }
   
	/*--------------------------下载游戏相关-----------------------------------------------*/
	//获取已经下载的游戏列表
	public void  callDataTypeSize(int typeid)
    {
		Debug.Log("callDataTypeSize===================================== : typeid : " + typeid  );
		// typeid is boxed as an int, so the Java callDataTypeSize must accept an int in this
		// position.
		AndroidCall.CallStaticMethod(UnityAppstore, "callDataTypeSize", new object[] {typeid});

	}

    //读取游戏列表数据
	public void  callDataTypeResources(int typeId , int offset, int size)
    {
		Debug.Log("callDataTypeResources=====================================" );
		// Arguments are sent as type id, offset, size in that order; callDataTypeSize above is the
		// matching call without paging arguments.
		AndroidCall.CallStaticMethod(UnityAppstore, "callDataTypeResources", new object[] { typeId, offset, size });

	}


	//请求视频列表
	public void callVideoList(int resourceid, int offset, int size)
{
		Debug.Log("callVideoList===================================== : resourceid : " + resourceid );
		AndroidCall.CallStaticMethod(UnityAppstore, "callVideoList", new object[] { resourceid, offset, size });

	}

	
	/**
	 * 请求游戏列表时同，获取游戏列表的大小
	 */
	public void callGameList(int resourceid, int offset, int size)
{
		Debug.Log("callGameList===================================== : resourceid : " + resourceid );
		AndroidCall.CallStaticMethod(UnityAppstore, "callGameList", new object[] { resourceid, offset, size });

	}
   /**
	 * 请求游戏详情
	 */
	public void callGameDetailInfo(int id)
{
		Debug.Log("callGameDetailInfo===================================== : resourceid : " + id );
		AndroidCall.CallStaticMethod(UnityAppstore, "callGameDetailInfo", new object[] { id });

	}
	//获取最新游戏信息
	public void callGameInfoSize()
{
		Debug.Log("callGameInfoSize ：============================");
		AndroidCall.CallStaticMethod(UnityAppstore, "callGameInfoSize");

	}
	
	//返回待更新的游戏信息 offset: 起始下标 , size : 结束下标
	public void callGameInfo(int offset, int size)
{
		Debug.Log("callGameInfo ：============================ : offset : " + offset + " , size : " + size );
		// For example, offset 0 and size 10 send the two ints 0 and 10; how the second value
		// bounds the range is up to the Java callGameInfo.
		AndroidCall.CallStaticMethod(UnityAppstore, "callGameInfo", new object[] { offset, size });

	}

	                //////////////////////////////////////////////////////
	                 /*--------------------------视频相关-----------------------------------------------*/
	/**
	 * 请求视频详情
	 */
	public void callVideoDetailInfo(int resourceid)
{
		Debug.Log("callVideoDetailInfo===================================== : resourceid : " + resourceid );
		AndroidCall.CallStaticMethod(UnityAppstore, "callVideoDetailInfo", new object[] { resourceid });

	}
                  //////////////////////////////////////////////////////
     /*----------------------------------------通用---------------------------------------*/
	/**
     * 开始下载 : resourceid
     */
	public void download(int resourceid)
{
		Debug.Log("download ：============================ : resourceid : " + resourceid );
		// The int id is converted to its decimal string, so 42 is sent as "42" and the Java
		// download receives a String; Download(string) further down reaches the same Java method
		// with a caller-supplied string.
		AndroidCall.CallStaticMethod(UnityAppstore, "download", new object[] {resourceid.ToString()});

	}

	/**
	 * 状态查询 resourceid , type : 1: android  ，2游戏 ，3：视频  packageName : 包名
	 */
	public void getStatus (int resourceid , string type ,  string packageName)
{
		Debug.Log("getStatus ============== resourceid : " + resourceid + ",packageName :" + packageName);
		
		// Sends three arguments (int id, string type, string package) and returns nothing, unlike
		// GetStatus below, which reads a status string back.
		AndroidCall.CallStaticMethod (UnityAppstore, "getStatus", new object[] { resourceid, type , packageName});
	}

	/**
	 * 请求所有已经下下下载的任务
	 */
	public void  callDownloadItemProgress()
{
	
		AndroidCall.CallStaticMethod(UnityAppstore, "callDownloadItemProgress");

	}











    /*----------------------------------------视频/游戏 下载相关---------------------------------------*/


	///暂停下载
	public void pauseDownload( string url)
{
		Debug.Log("pauseDownload===================================== : url : " + url );
        // Pausing is keyed by URL, while download and resumeDownload are keyed by resource id.
        AndroidCall.CallStaticMethod (UnityAppstore, "pauseDownload", new object[] { url });

	}

	//继续下载 给出resourceId
	public void resumeDownload(int resourceId)
{
		Debug.Log("resumeDownload===================================== : resourceIdres : " + resourceId );

		// Same int-to-string conversion as download, so id 7 is sent as "7".
		AndroidCall.CallStaticMethod(UnityAppstore, "resumeDownload", new object[] {resourceId.ToString()});
	}



    /*--------------------------app配置信息--------------------------------- */
	/**
     * 获取本地语言
     */
	public string getLocalLanguage()
	{
		string language = string.Empty;
		Debug.Log ("getLocalLanguage======");
		// language starts empty and is passed by ref; the method returns whatever the call leaves
		// in it, so the result is empty unless the call writes a value.
		AndroidCall.CallStaticMethod<string> (ref language, UnityAppstore, "getLocalLanguage");
		return language;
	}

	/**
	 * 启动另外一个应用
	 */
	public void startApp(string packageName)
	{
		Debug.Log("startApp===================================== : resourceIdres : " + packageName);
		// ToString on a string gives the same string; a null packageName throws
		// NullReferenceException here before any Java call is made.
		AndroidCall.CallStaticMethod(UnityAppstore, "startApp", new object[] { packageName.ToString() });


	}        
	
        /**
     * 启动APPstore
     */
	public void startToAppStore()
	{
		Debug.Log ("startToAppStore========");
		// new object[1] { ... } is a one-element array holding the current activity, the only
		// argument the Java startToAppStore receives.
		AndroidCall.CallStaticMethod (UnityAppstore, "startToAppStore", new object[1] { GetActivity () });

	}



	/**
     * 结束Unity
     */
	public void FinishUntiy()
	{
		// The C# name differs from the Java method name finishUnity, which is the string to search
		// for when tracing this call; the current activity is its only argument.
		AndroidCall.CallStaticMethod (UnityAppstore, "finishUnity", new object[1] { GetActivity () });
		
	}

	





	/**
	 * 请求视频的大小
	 */
	public void callLocalVideoSize()
{
		Debug.Log("callVideoDetailInfo=====================================");
		AndroidCall.CallStaticMethod(UnityAppstore, "callLocalVideoSize");

	}

   	/**
	 * 请求视频的列表
	 */
	public void callLocalVideoInfo(int offset,int size)
{
		Debug.Log("callVideoDetailInfo===================================== ");
		AndroidCall.CallStaticMethod(UnityAppstore, "callLocalVideoInfo", new object[] { offset, size });

	}



    /*---------------------------游戏相关------------------------*/
	/**
	 * 请求已下载游戏的大小
	 */
	public void callDownloadedGameInfoSize()
{
		Debug.Log("callVideoDetailInfo===================================== ");
		AndroidCall.CallStaticMethod(UnityAppstore, "callDownloadedGameInfoSize");

	}
	/**
     * 请求已下载的游戏列表
     */
	public void  callDownloadGameInfo(int offset, int size)
	{
	
		Debug.Log("callVideoDetailInfo=====================================");
		AndroidCall.CallStaticMethod(UnityAppstore, "callDownloadGameInfo", new object[] { offset, size });
	}




	/*----------------视频相关--------------------------*/


	/**
     * 已下载的视频数量
     */
	public void  callDownloadedVideoSize()
	{
		Debug.Log("callVideoDetailInfo===================================== ");
		AndroidCall.CallStaticMethod(UnityAppstore, "callDownloadedVideoSize");

	}

	/**
     * 已下载的视频列表
     */
	public void  callDownloadedVedioInfo(int offset, int size)
	{
		Debug.Log("callVideoDetailInfo===================================== ");
		AndroidCall.CallStaticMethod(UnityAppstore, "callDownloadedVedioInfo", new object[] { offset, size });

	}





    /*--------------------版本2--------------------*/


	/**
     * 根据视频标签查询视频列表的大小
     */
	public void callVideoListByMarkSize(int mark)
	{
		Debug.Log("callVideoListByMarkSize========");
		// mark is sent alone here and as the first of three arguments in callVideoListByMark, the
		// same count-then-page shape as the pairs above.
		AndroidCall.CallStaticMethod(UnityAppstore, "callVideoListByMarkSize", new object[] { mark });
	}

	public void callVideoListByMark(int mark,int offset,int size)
	{
		Debug.Log("callVideoListByMark======== mark : " + mark);
		AndroidCall.CallStaticMethod(UnityAppstore, "callVideoListByMark", new object[] { mark, offset, size });

	}


	public void callGameListByMarkSize(int mark)
	{

		Debug.Log("callGameListByMarkSize======== mark : " + mark);
        

		AndroidCall.CallStaticMethod(UnityAppstore, "callGameListByMarkSize", new object[] { mark });

	}


	public void callGameListByMark(int mark,int offset,int size)
	{

		Debug.Log("callGameListByMark======== mark : " + mark);
		// Arguments go as mark, offset, size; callGameListByMarkSize sends mark alone.
		AndroidCall.CallStaticMethod(UnityAppstore, "callGameListByMark", new object[] { mark, offset, size });

	}

	public void callKindSize(int curID)
	{
		Debug.Log("callKindSize : ============================== curID : " + curID);
		AndroidCall.CallStaticMethod(UnityAppstore, "callKindSize", new object[] { curID });
	}

	public void callKindItem(string value)
	{
		Debug.Log("callKindItem ：============================ : ");
		AndroidCall.CallStaticMethod(UnityAppstore, "callKindItem", new object[] { value });
	}

	public void callBannerSize()
	{
		Debug.Log("callBannerSize : ==============================");
		AndroidCall.CallStaticMethod(UnityAppstore, "callBannerSize");
	}

	public void callBannerInfo(int offset,int size)
	{
		Debug.Log("callBannerInfo : ==============================");
		// Paged partner of callBannerSize: offset then size, both as ints.
		AndroidCall.CallStaticMethod(UnityAppstore, "callBannerInfo", new object[] { offset, size});
	}

	public void callResourceTypeSize(int type,int kindid)
	{
		Debug.Log("callKindItem ：============================");
		AndroidCall.CallStaticMethod(UnityAppstore, "callResourceTypeSize", new object[] { type, kindid });
	}

	public void callResourceInfo(int type,int kindid,int offset,int size)
	{
		Debug.Log("callResourceInfo ：============================");
		// Arguments go in the order type, kindid, offset, size; callResourceTypeSize sends only
		// the first two.
		AndroidCall.CallStaticMethod(UnityAppstore, "callResourceInfo", new object[] { type, kindid, offset ,size });
	}

	public void callResourceURL(string json)
	{
		Debug.Log("callResourceURL ：============================");
		AndroidCall.CallStaticMethod(UnityAppstore, "callResourceURL", new object[] { json});
	}




	/**
	 * 返回跳转的信息
	 */
	public string[] callJumpInfo()
	{
		
		string[] jumpInfo = new string[6];
		// Calls an instance method on the activity, not a static one on UnityAppstore; jumpInfo
		// starts as six null entries and is returned as the ref call leaves it.
		AndroidCall.CallObjectMethod<string[]>(ref jumpInfo,GetActivity(), "getJumpInfo");

		return jumpInfo;
	}
	/**
     * 设置是否有跳转
     */
	public void setJumpToPlayVideo(bool jump)
	{
		Debug.Log("setJumpToPlayVideo ：============================");
		// The flag goes to the activity, the same object getJumpInfo is read from, so both stay on
		// one Java instance.
		AndroidCall.CallObjectMethod(GetActivity(), "setJumpToPlayVideo", new object[] {jump});
	}

	/*----------------版本3-----------------*/

    public void RequestVideoList( object[] value )
	{
		TorbenixLog.LogError("android call videolist");
		// Version-3 methods forward a caller-built array unchanged, so its length, order and
		// element types must match the Java callVideoList; callVideoList above builds the same
		// call from three ints.
		AndroidCall.CallStaticMethod(UnityAppstore, "callVideoList", value );
	}



	//请求资源 type kindid
	public void RequestResSize( object[] value )
	{
		TorbenixLog.LogError("android call resource size");
		// Same Java method as callResourceTypeSize; GetResourceSize and GetResSize both read
		// getResourceTypeSize for this family.
		AndroidCall.CallStaticMethod(UnityAppstore, "callResourceTypeSize" , value );
	}

	//只请求 热门或者最新的
	public void RequestResSizeWithMark( object[] value )
	{
		TorbenixLog.LogError("android call resource size with sort mark");
		AndroidCall.CallStaticMethod(UnityAppstore, "callResourceTypeSizeWithMark" , value );
	}
	

	/**
     *响应部分
     */
	public string GetVideoList()
	{
		string videoList = string.Empty;
		// Returns the Java video list string, or an empty string if the call leaves the ref
		// variable unwritten.
		AndroidCall.CallStaticMethod<string> (ref videoList, UnityAppstore, "getVideoList");
		return videoList;
	}
	public string GetResourceSize()
	{
		string resourceSize = string.Empty;
		AndroidCall.CallStaticMethod<string> (ref resourceSize, UnityAppstore, "getResourceTypeSize" );
		return resourceSize;
	}
	//请求应用列表
	public void RequestAppList( object[] value )
	{
		

		// Caller-built array forwarded unchanged; GetAppList reads the matching getAppList.
		AndroidCall.CallStaticMethod(UnityAppstore, "callAppList" , value );
	}

	public string GetAppList()
	{
		string appList = string.Empty;
		AndroidCall.CallStaticMethod<string> (ref appList, UnityAppstore, "getAppList");
		return appList;

	}
	/**
	 * 删除下载
	 */
	public void EraseDownload( object[] value )
	{
		
		// The Java method is looked up by the exact name earseDownload, so this string must match
		// the Java side, not the C# method name.
		AndroidCall.CallStaticMethod(UnityAppstore, "earseDownload" , value );

	}
	/**
	 * 查询下载列表
	 */
	public string QueryDownloadList(  )
	{
		string downloadList = string.Empty;
		// Reads the download list as one string from queryDownloadItems; empty if nothing is
		// written.
		AndroidCall.CallStaticMethod<string> (ref downloadList, UnityAppstore, "queryDownloadItems");
		return downloadList;
	}

	public string GetDownloadingItemRefleshInfo()
	{
		string refreshInfo = string.Empty;
		AndroidCall.CallStaticMethod<string> (ref refreshInfo, UnityAppstore, "getDownloadingItemRefleshInfo");
		return refreshInfo;

	}

    public string GetStatus(string url, string packName = null)
    {
		string status = string.Empty;
		// With packName null a one-element array { url } is sent, otherwise { url, packName }, so
		// the Java class needs a getStatus taking one string and one taking two; e.g.
		// GetStatus("u") sends one argument and GetStatus("u", "p") two.
		if (packName == null)
		{
			AndroidCall.CallStaticMethod<string>(ref status, UnityAppstore, "getStatus", new object[] { url });
		}
		else
		{
			AndroidCall.CallStaticMethod<string>(ref status, UnityAppstore, "getStatus", new object[] { url, packName });
		}
		return status;
	}



	/**
	 * 遥控器发送已下载的任务列表
	 */
	public void  RquestQueryDownloadList()
	{
		TorbenixLog.LogError("RquestQueryDownloadList");
		AndroidCall.CallStaticMethod(UnityAppstore, "rquestQueryDownloadList" );
	}


	/**
     * 请求刷新已下载的任务
     */
	public void RequestQueryDownloadingItemRefleshInfo()
	{
		AndroidCall.CallStaticMethod(UnityAppstore, "requestQueryDownloadingItemRefleshInfo");
	}


	/**
	 * 请求单个资源下载状态
	 */
	public void RequestDownloadStatus (string id ,string type, string packageName = null )
	{

		// Unlike GetStatus, packageName is always included, as null when omitted, so this array
		// always has three elements.
		AndroidCall.CallStaticMethod(UnityAppstore, "requestDownloadStatus", new object[] { id, type, packageName });
	}


    /*----------------------------行为-------------------------*/



//返回本地资源列表
	public void RequestLocalResSize()
	{
		TorbenixLog.LogError("android call local resource size");
		AndroidCall.CallStaticMethod(UnityAppstore, "requestLocalResourcesSize" );
	}

	//请求本地视频列表
	public void RequestLocalVideoList( object[] value )
	{
        Debug.Log("android call local video list");
		// Caller-built array goes to the Java callLocalResources; its string result is read
		// through GetLoalVideoList, which calls getLocalResources.
		AndroidCall.CallStaticMethod(UnityAppstore, "callLocalResources", value );
	}



	public string GetLoalVideoList()
	{
		string localVideoList = string.Empty;
		AndroidCall.CallStaticMethod<string> (ref localVideoList, UnityAppstore, "getLocalResources");
		return localVideoList;
	}

	public string GetResSize()
	{
		string resourceSize = string.Empty;
		// Same Java getter as GetResourceSize.
		AndroidCall.CallStaticMethod<string> (ref resourceSize, UnityAppstore, "getResourceTypeSize" );
		return resourceSize;
	}

	public void PauseDownload( string url  )
	{

		AndroidCall.CallStaticMethod(UnityAppstore, "pauseDownload", new object[] { url } );
	}
	public void ResumeDownload( string id  )
	{

		AndroidCall.CallStaticMethod(UnityAppstore, "resumeDownload" ,  new object[] { id } );
	}

	/// <summary>
	/// These string-id versions send the id unchanged, so Download("42") reaches the same Java
	/// download as download(42) above.
	/// </summary>
	public void Download( string id  )
	{

		AndroidCall.CallStaticMethod(UnityAppstore, "download", new object[] { id } );
	}

	public void OpenApp( string packname  )
	{

		AndroidCall.CallStaticMethod(UnityAppstore, "startApp",  new object[] { packname } );
	}

	public void InstallApp( string path  ,string signutres)
	{

        // Two strings, the package file path and then the signature string, in that order.
        AndroidCall.CallStaticMethod(UnityAppstore, "installApk",  new object[] { path , signutres } );
	}

	public void StartAppstoreToInstall()
	{

		// Same Java call and argument as startToAppStore above.
		AndroidCall.CallStaticMethod (UnityAppstore, "startToAppStore", new object[1] { GetActivity () });


	}


	/**
     * 返回跳转的信息
     */
	public string[] GetJumpInfo()
	{

		string[] jumpInfo = new string[3];
		// Same Java getJumpInfo as callJumpInfo, but the starting array has three null entries
		// instead of six; the returned array is whatever the ref call leaves.
		AndroidCall.CallObjectMethod<string[]>(ref jumpInfo,GetActivity(), "getJumpInfo");

		return jumpInfo;
	}
	/**
     * 设置是否有跳转
     */
	public void SetJumpToPlayVideo(bool jump)
	{
		AndroidCall.CallObjectMethod(GetActivity(), "setJumpToPlayVideo", new object[] {jump});
	}





	#region 调节界面
	/**
     * 最大音量
     */
	public int GetMaxVolume()
	{
		int maxVolume = 0;
		// Volume and brightness calls pass the current activity as their first argument; the
		// getters return 0 when the ref call writes nothing.
		AndroidCall.CallStaticMethod<int> (ref maxVolume, UnityAppstore, "getMaxVolume" , new object[] { GetActivity () } );
		return maxVolume;
	}

	public int GetCurVolume()
	{
		int volume = 0;
		AndroidCall.CallStaticMethod<int> (ref volume, UnityAppstore, "getCurrentVolume" , new object[] { GetActivity () } );
		return volume;
	}

	public void SetCurVolume( int volume)
	{
		// Arguments are the activity then the new level; no clamping against GetMaxVolume happens
		// on the C# side.
		AndroidCall.CallStaticMethod(UnityAppstore, "setVolume", new object[] { GetActivity () , volume });

	}

	//亮度
	public int GetCurBright()
	{
		
		int brightness = 0;

		AndroidCall.CallStaticMethod<int> (ref brightness , UnityAppstore, "getScreenBrightness", new object[] { GetActivity () });

		return brightness;
	}

	public void SetCurBright( int brightness)
	{


		// Arguments are the activity then the brightness value, passed through unchecked.
		AndroidCall.CallStaticMethod(UnityAppstore, "setScreenBrightness", new object[] { GetActivity () , brightness });
		
	}





    /**
     * 调用zhuan如果视频是当前最后播放的 就调到最后播放位置
     */
    public void SaveLocalVideoLastPlay(string path  )
    {

        // Sends only the file path, as a one-element array.
        AndroidCall.CallStaticMethod(UnityAppstore, "saveLocalVideoLastPlay" , new object[] { path } );


    }

    public void SaveMediaRecent(string filePath,string resourceType)
    {
        // Two strings: the file path first, then the resource type.
        AndroidCall.CallStaticMethod(UnityAppstore, "saveMediaRecent" , new object[] { filePath, resourceType });
    }

    /**
     * 请求相关视频名字
     */
    public void CallRelateVideoPath( string path )
    {
        AndroidCall.CallStaticMethod(UnityAppstore, "callRelateVideoPath", new object[] { path });
    }
    

	#endregion

	public float[] GetUnitySceneDistance()
	{
		float[] distance = new float[3];
		// distance starts as three zeros and is returned as the ref call leaves it; the length of
		// the returned array is not checked here.
		AndroidCall.CallStaticMethod<float[]>(ref distance, UnityAppstore, "getUnitySceneDistance");
		return distance ;
	}
}
