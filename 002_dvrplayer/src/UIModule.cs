/*
 * Game module that builds the persistent scene objects and manages UI windows. Initialize loads
 * prefabs from Resources by the static paths, instantiates the sight controller, loading
 * indicator, app bridge and UI root, marks them DontDestroyOnLoad, asks AppstoreVRManager to
 * switch to the home page state and finally looks up the root's Canvas. OpenFrameWnd then
 * instantiates window prefabs under that canvas and tracks them by path, so one window per path
 * exists until CloseFrameWnd destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIModule : IGameModule
{
    protected GameObject m_TorbenixManager;
    protected GameObject m_sightcontrol;
    protected GameObject m_alwaysload;
    protected GameObject m_headAim;
    protected GameObject m_appToUnity;
    protected GameObject m_root;
    protected GameObject m_canvas;
    protected GameObject mUIMessage;
    protected Dictionary<string, GameObject> m_frameWnds = new Dictionary<string, GameObject>();

    //主控制器预设路径
    public static string SightControl = "AimLoading/sightcontrol";
    public static string AlwaysLoad = "AlwaysLoad/AlwaysLoad";
    public static string AppToUnity = "AlwaysLoad/APP_TO_UNITY";
    public static string UIRoot = "UI/UIRoot";
    public static string TorbenixManager = "AdapterPrefabs/TorbenixManager";
    public static string AdapterManager = "AdapterPrefabs/AdapterManager";

    //页面预设路径
    public static string HomePagePanel = "UI/PagePanel/HomePagePanel";
    public static string Video360Panel = "UI/PagePanel/Video360Panel";
    public static string AppDetail_Panel = "UI/PagePanel/AppDetailPanel";
    public static string VideoDetail_Panel = "UI/PagePanel/VideoDetailPanel";
    public static string Video3DPanel = "UI/PagePanel/Video3DPanel";
    public static string GameDetail_Panel = "UI/PagePanel/GameDetailPanel";
    //Item的预设路径
    public static string AppStateIcon = "UI/Item/AppStateIcon";
    public static string VideoPlay = "UI/Item/VideoPlay";
    //页面模块预设路径
    public static string HomePagePrefab = "HomePagePanel";
    public static string Video3DPrefab = "Video3DPanel";
    public static string Video360Prefab = "Video360Panel";
    public static string HomePageUIPath = "UI/HOME_UI";
    public static string ActionBarUIPath = "UI/common/ACTION_BAR_UI";
    public static string VideoPageUIPath = "UI/video/STORE_LIST_UI";
    public static string GamePageUIPath = "UI/game/GAME_LIST_UI";
    public static string InstalledPageUIPath = "UI/game/INSTALLED_GAME_LIST_UI";
    public static string LoadingUIPath = "UI/Loading/Loading";
    public static string HeroUIPath = "UI/Hero/Hero";
    public static string Down_Vedio_Panel = "UI/video/DOWN_VIDEO_PANEL";
    public static string Local_Vedio_Panel = "UI/video/Local_VIDEO_PANEL";
    //播放3D视频预设路径
    public static string Video_Play_3D = "UI/Video360/CinemaObject1";
    //320新增，控制器预设路径
    public static string Video360TorbenixManager = "TorbenixMgr/Video360TorbenixManager";
    public static string VideoTorbenixManager = "TorbenixMgr/AppstoreVRManager";
    
    public GameObject GetTorbenix()
    {
        return m_TorbenixManager;
    }

    public GameObject GetSightCtl()
    {
        return m_sightcontrol;
    }

    public GameObject GetAlways()
    {
        return m_alwaysload;
    }

    public GameObject GetHeadAim()
    {
        return m_headAim;
    }

    public GameObject GetApp2Unity()
    {
        return m_appToUnity;
    }

    //动态刷新设置
    public void StartLoading()
    {
        // Needs Initialize to have run; shows the loading animation and turns the head aim off
        // until StopLoaing turns it back on.
        m_alwaysload.GetComponent<AlwaysCircling>().StartLoading();
        m_headAim.GetComponent<HeadAimControler>().SetTheAimSwitch(false);

    }

    public void StopLoaing()
    {
        m_alwaysload.GetComponent<AlwaysCircling>().StopLoading();
        m_headAim.GetComponent<HeadAimControler>().SetTheAimSwitch(true);
    }

    #region IGameModule Interface
    public string Name
    {
        get { return "UIModule"; }
    }

    public bool Initialize(IGameModuleManager owner)
    {
		Debug.Log ("UIModule Initialize-------------------");
        GameObject pPerfabSight = Resources.Load<GameObject>(SightControl);
		m_sightcontrol = GameObject.Instantiate(pPerfabSight);
		// The sight control prefab must contain a child named HeadAim, or Find returns null and
		// reading gameObject throws.
		m_headAim = m_sightcontrol.transform.Find("HeadAim").gameObject;
		// DontDestroyOnLoad keeps these objects alive across scene loads; each further Initialize
		// call would create another copy.
		GameObject.DontDestroyOnLoad(m_sightcontrol);
		Debug.Log("1-----");
		GameObject pPerfabLoading = Resources.Load<GameObject>(AlwaysLoad);
        m_alwaysload = GameObject.Instantiate(pPerfabLoading);
        GameObject.DontDestroyOnLoad(m_alwaysload);

        Debug.Log("2-----");
		GameObject pPerfabAppToUnity = Resources.Load<GameObject>(AppToUnity);
		m_appToUnity = GameObject.Instantiate(pPerfabAppToUnity);
		GameObject.DontDestroyOnLoad(m_appToUnity);

        Debug.Log("Load UIRoot ===============");
        GameObject pPerfabRoot = Resources.Load<GameObject>(UIRoot);
        m_root = GameObject.Instantiate(pPerfabRoot);
        GameObject.DontDestroyOnLoad(m_root);

        // 加载状态管理局，加载状态注册控制器
        AppstoreVRManager.Instance.ChangeTorbenixByPageState(GameStateEnum.HomePage);

        // The UI root prefab must have a child named Canvas; every frame window is parented under
        // it.
        m_canvas = m_root.transform.Find("Canvas").gameObject;
        return true;
    }

    public void Release()
    {

    }

    public void Update(float deltaTime)
    {
    }

    #endregion

    public GameObject OpenFrameWnd(string path)
    {
        GameObject uiObj = null;

        // An already open path returns null rather than the existing window, as does a path with
        // no prefab, so callers must check.
        if (m_frameWnds.ContainsKey(path))
        {
            Log.Warning(string.Format("Already has UI(path : {0})", path));
            return uiObj;
        }

        Object prefab = Resources.Load(path);
        if (prefab != null)
        {
            uiObj = GameObject.Instantiate(prefab) as GameObject;
            // SetParent keeps world position by default, so local position, rotation and scale are
            // reset next to place the window at the canvas origin.
            uiObj.transform.SetParent(m_canvas.transform);
            uiObj.transform.localPosition = Vector3.zero;
            uiObj.transform.localRotation = Quaternion.identity;
            uiObj.transform.localScale = Vector3.one;
            // Only the window's root object takes the canvas layer; its children keep their own.
            uiObj.layer = m_canvas.layer;
            m_frameWnds.Add(path, uiObj);
        }

        return uiObj;
    }

    public void CloseFrameWnd(string path)
    {
        GameObject uiObj = null;

        if (m_frameWnds.TryGetValue(path, out uiObj))
        {
            // Lets the window's scripts run a Release method before destruction;
            // DontRequireReceiver avoids an error if none has one.
            uiObj.SendMessage("Release", null, SendMessageOptions.DontRequireReceiver);
            GameObject.Destroy(uiObj);
            // Destroy takes effect at the end of the frame, but the entry is removed now, so the
            // same path can be reopened at once.
            m_frameWnds.Remove(path);
        }
    }

    public void HidedFrameWnd(string path)
    {
        GameObject uiObj = null;
        if (m_frameWnds.TryGetValue(path, out uiObj))
        {
            // Hidden windows stay registered, so OpenFrameWnd still refuses their path until
            // CloseFrameWnd.
            uiObj.SetActive(false);
        }
    }

    public void ShowFrameWnd(string path)
    {
        GameObject uiObj = null;
        if (m_frameWnds.TryGetValue(path, out uiObj))
        {
            uiObj.SetActive(true);
        }
    }
}
