/*
 * Drives the home screen as one state of the app's state machine: five tabs (Home, Video3D,
 * VideoVR, Game, DownLoad), a grid of 15 item slots and a row of 10 page buttons. OnEnter opens
 * the prefab, finds and wires its UI objects and builds one controller per tab. It then restores
 * the tab, sub-list and page that OnLeave saved in DataInterchange. Controllers ask for data
 * through ApplyInfo, and the native side answers through the public notice* methods. Each answer
 * is checked by CodeJson, written into the _itemsList slots and redrawn by refreshUI, and image or
 * thumbnail requests go back through _appStroeUnity. Image replies are queued in urlQ and applied
 * one per Update, while MTimerManager timers run the exit countdown, the progress polling and the
 * timed panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AppStoreProject;
using LitJson;
using TORBENIX.Engine;
using Adapter.Engine;
public class MainPageState : FSMState
{
    protected FSMStateMachine FSM;

    /// <summary>
    /// Resolved once, when the state object is constructed, not on each OnEnter; the as-cast yields
    /// null if the module found under that name is not a UIModule.
    /// </summary>
    protected UIModule uiModule = ClientDaemon.Instance.FindModule("UIModule") as UIModule;
    /// <summary>
    /// Bridge to the native side, found in OnEnter on the "APP_TO_UNITY(Clone)" object; image,
    /// thumbnail, progress, app-store and quit requests all go out through it.
    /// </summary>
    private AppStoreUnity _appStroeUnity;
    //按钮点击
    private GameObject _uiRoot;
    private GameObject _mainObj;
    private GameObject _selcBtns;
    private GameObject _page2;
    private GameObject _mainPanel;
    private GameObject _TextCanvas;
    private GameObject _downLoads;
    private GameObject _backBtn;
    private GameObject _openGamePanel;
    private GameObject _MoveSpeedPanel;
    private GameObject _warmingPanel;
    private GameObject _localVideoHight;
    private GameObject _downGameHight;
    private GameObject _downVideoHight;
    private GameObject _tota;
    private GameObject PageName;

    /// <summary>
    /// The "Page11" object under the page-number row; ShowPageHight moves it over the button for
    /// the current page instead of restyling the buttons.
    /// </summary>
    private GameObject _highlightedPage;

    //菜单音效
    private AudioClip _enterItemAudio;
    private AudioClip _exitItemAudio;

    // 是否是从下载页面切换到其他页面
    private bool needPlayFlip = false;
    //按钮动画相关
    private GameObject _homeBtn;
    private GameObject _videoBtn;
    private GameObject _panoBtn;
    private GameObject _gameBtn;
    private GameObject _downLoadBtn;

    //畸变设置按钮
    private GameObject _noDistortionBtn;
    private GameObject _antiDistortionBtn;

    //右键帧数太低提示
    private GameObject _tipsText;
    //页码切换按钮

    private GameObject _b_FrontBtn2;
    private GameObject _b_NextBtn2;
    private GameObject _pageNum2;
    //model
    private MainController _homeCtr;
    private IIIContorller _videoCtr;
    private IIIContorller _panoCtr;
    private GamesContorller _gameCtr;
    private DownController _downCtr;
    private LocalVidelController _localVideo;
    private HasDownLocalGameCtr _DownGame;
    private HasDownLocalVidelCtr _DownVideo;

   /// <summary>
   /// The ten page-number buttons, built in InitUI with 1-based index values 1..10 in left-to-right
   /// order; set to null by OnLeave and rebuilt on the next OnEnter.
   /// </summary>
   private List<HPageItemBtn> _pageNumList;

    /// <summary>
    /// The 15 grid slots, built in InitUI. List position is the slot index that the data handlers
    /// write into (row i goes to _itemsList[i]). Set to null by OnLeave, which is why refreshUI and
    /// ClearItemList check for null.
    /// </summary>
    private List<HomeItemData> _itemsList;
    
    /// <summary>
    /// Image paths waiting to be applied to slots. Reply handlers enqueue, Update dequeues one per
    /// frame, and ClearItemList empties it when the grid is refilled.
    /// </summary>
    private Queue<UrlData> urlQ = new Queue<UrlData>();

    /// <summary>
    /// Page size sent to the controllers' Init; it matches the 15 slots, which is also why several
    /// handlers stop after row 14.
    /// </summary>
    private int onePageItemCount = 15;

    /// <summary>
    /// When true, the home-info and thumbnail handlers read named JSON fields; when false they cut
    /// values out of the row's "key:value;..." text with GetStringCenter.
    /// </summary>
    public bool isUseJson = true;

    private float _startVecZ;
    //背景图 按钮
    private GameObject _bgImage;
    //param
    public HomseStateEnum _curStateEnum = HomseStateEnum.Home;

    /// <summary>
    /// Maps the selected tab to the controller that owns paging and data requests. Home and
    /// DownLoad both delegate to an inner current controller (GetCurCtr and CurCtr), so the object
    /// returned can change without a tab change. Any other enum value logs an error and returns
    /// null.
    /// </summary>
    public BaseIContorller _curContorller
    {
        get
        {
            if (_curStateEnum == HomseStateEnum.Home)
            {
                return _homeCtr.GetCurCtr();
            }
            else if (_curStateEnum == HomseStateEnum.Video3D)
            {
                return _videoCtr;
            }
            else if (_curStateEnum == HomseStateEnum.VideoVR)
            {
                return _panoCtr;
            }
            else if (_curStateEnum == HomseStateEnum.Game)
            {
                return _gameCtr;
            }
            else if (_curStateEnum == HomseStateEnum.DownLoad)
            {
                return _downCtr.CurCtr;
            }
            else
            {
                Debug.LogError(" no Enmu IIController ");
            }
            return null;
        }
    }

    /// <summary>
    /// Type IDs given to the tab controllers: Home 1, Video3D 2, VideoVR 3, Game 4, DownLoad 5; any
    /// other value logs an error and returns 0.
    /// </summary>
    public int GetTypeIDByEnum(HomseStateEnum stateEnum)
    {
        if (stateEnum == HomseStateEnum.Home)
        {
            return 1;
        }
        if (stateEnum == HomseStateEnum.Video3D)
        {
            return 2;
        }
        if (stateEnum == HomseStateEnum.VideoVR)
        {
            return 3;
        }
        if (stateEnum == HomseStateEnum.Game)
        {
            return 4;
        }
        if (stateEnum == HomseStateEnum.DownLoad)
        {
            return 5;
        }
        Debug.LogError(" no _kindIndex ");
        return 0;
    }

    /// <summary>
    /// Returns the tab button for a state, or null for a state without one; SelectBtnEffect and
    /// ClickSelcBtns use it to compare and highlight the selected tab.
    /// </summary>
    public GameObject GetBtnByEnum(HomseStateEnum stateEnum)
    {
        if (stateEnum == HomseStateEnum.Home)
        {
            return _homeBtn;
        }
        if (stateEnum == HomseStateEnum.Video3D)
        {
            return _videoBtn;
        }
        if (stateEnum == HomseStateEnum.VideoVR)
        {
            return _panoBtn;
        }
        if (stateEnum == HomseStateEnum.Game)
        {
            return _gameBtn;
        }
        if (stateEnum == HomseStateEnum.DownLoad)
        {
            return _downLoadBtn;
        }
        return null;
    }

    
    /// <summary>
    /// True once a VideoProject or GameProject item was clicked on the Home tab; PageShow then
    /// shows the pager on Home, since a paged kind list is open. ClickSelcBtns clears it.
    /// </summary>
    public bool isHomeKind = false;
    public bool isHomeState
    {
        get {
            return ((_curStateEnum == HomseStateEnum.Home) ? true : false);
        }
    }

    /// <summary>
    /// Registers the state under the name "MainPageState" with the HomePage state ID.
    /// </summary>
    public MainPageState()
      : base("MainPageState", (uint)GameStateEnum.HomePage)
    {
      
    }

   
    /// <summary>
    /// Selected sub-list of the Download tab: 1 local videos, 2 downloaded games, 3 downloaded
    /// videos. OnLeave saves it as _jumpDonwFlag so OnEnter can reopen the same list.
    /// </summary>
    private int witchIndex = 1;
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // Applies at most one queued image per frame, which spreads the texture updates of a full
        // page over several frames.
        if(urlQ.Count > 0)
        {
            processPicUrl(urlQ.Dequeue());
        }
        // Each Escape press raises clickCount and ClickBack reacts to the new count: 1 opens a 1.5
        // s window, 2 starts the exit countdown, 3 cancels it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            clickCount += 1;
            ClickBack();
        }
        //检查时间重置
        if (clickCount == 1 && Time.realtimeSinceStartup > startTime) {
            resetTime();
        }
    }

    public int code;

    //长按返回按钮关闭程序 相关
    private int clickCount = 0;
    private float startTime = 0;
    /// <summary>
    /// Length in seconds of the window in which a second Escape press has to follow the first.
    /// </summary>
    private float twoTime = 1.5f;

    /// <summary>
    /// Example: Escape at t=10.0 gives count 1 and startTime 11.5. A second press at t=11.0 gives
    /// count 2 and starts the 5-second countdown. A third press cancels it, hides the panel and
    /// resets the count. If the second press comes after t=11.5, Update has already reset the
    /// count, so the press counts as a new first press.
    /// </summary>
    public void ClickBack()
    {
        switch (clickCount)
        {
            case 1:
                //timer start
                startTime = Time.realtimeSinceStartup + twoTime;
                break;
            case 2:
                //start 
                StartBackTimer();
                break;
            case 3:
                //stop
                MTimerManager.Instance.DelTimer(TimerID.TIMER_ID_BACK);
                _openGamePanel.SetActive(false);
                resetTime();
                break;
        }
    }

    /// <summary>
    /// The page row and page labels are always hidden, whatever isShow is; isShow only sets the
    /// visibility of the ten page items, and the highlight is hidden too. Tab and sub-list switches
    /// call this before new data arrives.
    /// </summary>
    public void ShowPageView(bool isShow)
    {
        _page2.SetActive(false);
        PageName.SetActive(false);
        for (int i = 0; i < _pageNumList.Count; i++)
        {
            _pageNumList[i].SetVistable(isShow);
        }
        _highlightedPage.SetActive(false);
    }

    private int addCount = 0;

    /// <summary>
    /// Seconds left on the exit countdown shown on _openGamePanel; set back to 5 on each start and
    /// by resetTime.
    /// </summary>
    private int tiemLength = 5;

    /// <summary>
    /// Creates the back timer with tiemLength (5) and 1f, using TimeCall for each tick and TimeOver
    /// when it ends. It shows the panel at once with language string 2 formatted with the seconds
    /// left.
    /// </summary>
    public void StartBackTimer()
    {
        tiemLength = 5;
        MTimerManager.Instance.CreateTimer(TimerID.TIMER_ID_BACK, tiemLength, 1f, TimeCall, TimeOver);
        _openGamePanel.SetActive(true);
        _tota.GetComponent<Text>().text = string.Format(LanguageConfig.Instance.GetLanagueStringByIndex(2), tiemLength);
    }

    /// <summary>
    /// Per-tick countdown update: decrements, clamps at 0 so the label never shows a negative
    /// value, and rewrites the panel text.
    /// </summary>
    public void TimeCall(float tiems)
    {
        tiemLength = tiemLength - 1;
        if(tiemLength <= 0)
        {
            tiemLength = 0;
        }
        _openGamePanel.SetActive(true);
        _tota.GetComponent<Text>().text = string.Format(LanguageConfig.Instance.GetLanagueStringByIndex(2), tiemLength);
    }

    /// <summary>
    /// End of the countdown: clears the press state, removes the timer and hides the panel, then
    /// asks the native side to close the Unity app.
    /// </summary>
    public void TimeOver(float times)
    {
        resetTime();
        MTimerManager.Instance.DelTimer(TimerID.TIMER_ID_BACK);
        _openGamePanel.SetActive(false);
        _appStroeUnity.FinishUntiy();
        //reset welcome and distortion warning when quit
        DataInterchange.Instance.playedWelcome = false;
        DataInterchange.Instance.showedDeviceFPSTips = false;
    }

    /// <summary>
    /// Returns the Escape sequence to its idle state: no window open, count 0, countdown back to 5
    /// seconds.
    /// </summary>
    public void resetTime()
    {
        startTime = 0;
        clickCount = 0;
        tiemLength = 5;
    }

    
    
    /// <summary>
    /// 进入当前状态
    /// </summary>
    public override void OnEnter(FSMTranslation translation)
    {
        // Distortion is applied first, so the SDK uses the stored setting before any UI is built.
        base.OnEnter(translation);
        InitDistortionSetting(); 
        Debug.Log("OnEnter MainPageState======== ");
        FSM = ClientDaemon.Instance.stateMachine;

        // The UI root is moved to the near Z position while this page is active; OnLeave moves it
        // back to the far position.
        _uiRoot = GameObject.Find("UIRoot(Clone)");
        if (_uiRoot != null) {
            _uiRoot.transform.position = new Vector3(_uiRoot.transform.position.x, _uiRoot.transform.position.y, DataInterchange.Instance.k_uiRootNearPositionZ);
        }
        // GetComponent is called on the Find result directly, so entering without that object in
        // the scene throws here.
        _appStroeUnity = GameObject.Find("APP_TO_UNITY(Clone)").GetComponent<AppStoreUnity>();
        _mainObj = LanguageConfig.Instance.OpenPrefabByName(UIModule.HomePagePrefab);
        // Both lists have to exist before InitUI, which fills them with the page buttons and grid
        // slots.
        _pageNumList = new List<HPageItemBtn>();
        _itemsList = new List<HomeItemData>();
        // Starts the timer manager that all timers of this page run on; OnLeave stops it again.
        MTimerManager.Instance.StartTimer(0.1f);
        // Creates the progress-polling timer; later tab clicks pause or resume it.
        StartInvoke();
        //按照状态去初始化
        
        InitUI();
        RegisterEvent();
        CreateController();
        // The tab to open is the one OnLeave stored when the page was last left (Home at first).
        _curStateEnum = DataInterchange.Instance._jumpMainState;

        // RegisterEvent has just hidden the Download sub-list bar, so it is reopened here when the
        // restored tab is Download.
        if (_curStateEnum == HomseStateEnum.DownLoad) {
            _downLoads.SetActive(true);
        }

       // Marks the restored tab's toggle as on; states outside these five set no toggle.
       switch (_curStateEnum)
        {
            case HomseStateEnum.Home:
                _homeBtn.GetComponent<Toggle>().isOn = true;
                break;
            case HomseStateEnum.Video3D:
                _videoBtn.GetComponent<Toggle>().isOn = true;
                break;
            case HomseStateEnum.VideoVR:
                _panoBtn.GetComponent<Toggle>().isOn = true;
                break;
            case HomseStateEnum.Game:
                _gameBtn.GetComponent<Toggle>().isOn = true;
                break;
            case HomseStateEnum.DownLoad:
                _downLoadBtn.GetComponent<Toggle>().isOn = true;
                break;
        }
        
        ClearItemList();
        PageName.SetActive(false);
        _page2.SetActive(false);
        // Reopens the saved Download sub-list: flag 1 local videos, 2 downloaded games, 3
        // downloaded videos. Each of these calls ApplyInfo itself, which is why this branch skips
        // the ApplyInfo below.
        if (_curStateEnum == HomseStateEnum.DownLoad) {
            if (DataInterchange.Instance._jumpDonwFlag == 1)
            {
                ClickLocalVideo(null);
            }
            if (DataInterchange.Instance._jumpDonwFlag == 2)
            {
                ClickHasDownGame(null);
            }
            if (DataInterchange.Instance._jumpDonwFlag == 3)
            {
                ClickHasDownVideo(null);
            }
           
        }else {

            // Rebuilds the kind list that was open on leave, but only when both saved IDs are
            // positive; OnLeave stores -1 as the kind ID when no kind list was open.
            if (DataInterchange.Instance._jumpIsMainKind)
            {
                int jumpTypeID = DataInterchange.Instance._jumpMainTypeID;
                int jumpKindID = DataInterchange.Instance._jumpMainKindID;
                if (jumpTypeID <= 0 || jumpKindID <= 0)
                {
                    Debug.Log("id <= 0 || turnid <= 0");
                }
                else {
                     ((MainController)_curContorller).CreateKindController(jumpTypeID, jumpKindID);
                }
            }

            Debug.Log("jumpPage: " + DataInterchange.Instance._jumpPage);
            // Restores the page and the first visible page button before ApplyInfo, so the
            // controller requests the page that was open on leave.
            _curContorller.jumpPage = DataInterchange.Instance._jumpPage;
            _curContorller.jumpStart = DataInterchange.Instance._jumpStartPage;
            _curContorller.ApplyInfo();
        }
        // Hides the grid and pager until a reply with code 0 or 2 passes CodeJson, which shows
        // them again.
        jsonHideObj(false);
        // Called last, after the UI exists, because the welcome audio is attached to _mainObj.
        Init();


    }
    /// <summary>
    /// Plays a welcome clip once per install, and only when the language name is "Chinese"; the
    /// "welcome" flag is saved before playback, so a failed load is not retried.
    /// </summary>
    public void Init()
    {
        Debug.Log("fade init");
        if (LanguageConfig.Instance.GetLName() != "Chinese")
        {
            return;
        }

        // The default of 0 means the key has never been set.
        int welcome = PlayerPrefs.GetInt("welcome", 0);
        if (welcome == 0)
        {
            PlayerPrefs.SetInt("welcome", 1);
            PlayerPrefs.Save();
            //playerwelome
            AudioSource audio = _mainObj.GetComponent<AudioSource>();
            if (audio == null)
            {
                // The added source gets playOnAwake off so it only sounds through the explicit
                // Play below.
                audio = _mainObj.AddComponent<AudioSource>();
                audio.playOnAwake = false;
            }
            if (audio != null)
            {
                // The clip number is picked once: Random.Range(0, 2) on ints yields 0 or 1, and
                // the choice is saved under "welcomeClipIndex".
                int welcomeClipIndex = PlayerPrefs.GetInt("welcomeClipIndex", -1);
                if (welcomeClipIndex == -1)
                {
                    welcomeClipIndex = UnityEngine.Random.Range(0, 2);
                    PlayerPrefs.SetInt("welcomeClipIndex", welcomeClipIndex);
                    PlayerPrefs.Save();
                }
                // Loads "Audio/welcome_0" or "Audio/welcome_1" from Resources; nothing plays if
                // the clip is missing.
                AudioClip aduioClip = Resources.Load<AudioClip>("Audio/welcome_" + welcomeClipIndex);
                if (aduioClip != null)
                {
                    audio.clip = aduioClip;
                    audio.Play();
                }
            }
        }
    }
    /// <summary>
    /// 离开当前状态
    /// </summary>
    public override void OnLeave(FSMTranslation translation)
    {
        base.OnLeave(translation);
        
        //clear
        if (_pageNumList != null)
        {
            _pageNumList.Clear();
            _pageNumList = null;
        }
        if (_itemsList != null)
        {
            ClearItemList();
            _itemsList.Clear();
            _itemsList = null;
        }

        // Saves everything OnEnter needs to rebuild the view: sub-list, tab, page window, whether
        // a kind list was open and its type and kind IDs. _curContorller must still resolve here,
        // so this runs before the controllers become unreachable.
        DataInterchange.Instance._jumpDonwFlag = witchIndex;
        DataInterchange.Instance._jumpMainState = _curStateEnum;
        DataInterchange.Instance._jumpPage = _curContorller.curPage;
        DataInterchange.Instance._jumpStartPage = _curContorller.startPage;
        DataInterchange.Instance._jumpIsMainKind = _curContorller is KindController;
        DataInterchange.Instance._jumpMainTypeID = _curContorller.typeid;
        // Stores -1 when no kind list is open, which makes OnEnter's "> 0" check skip the rebuild.
        DataInterchange.Instance._jumpMainKindID = _curContorller is KindController ? ((KindController)_curContorller).kindID : -1;


        // Removes the polling and app-store countdown timers before the manager is stopped, so
        // their callbacks can't reach this page's closed objects.
        MTimerManager.Instance.DelTimer(TimerID.TIMER_ID_GAME_INFO);
        MTimerManager.Instance.DelTimer(TimerID.TIMER_ID_OPEN_GAME_PANEL);

        MTimerManager.Instance.StopTimer();
        LanguageConfig.Instance.ClosePrefabByName(UIModule.HomePagePrefab);

        LanguageConfig.Instance.ClosePrefabByName("Warning");
        // Pairs with the near-Z move in OnEnter.
        if (_uiRoot != null) {
            _uiRoot.transform.position = new Vector3(_uiRoot.transform.position.x, _uiRoot.transform.position.y, DataInterchange.Instance.k_uiRootFarPositionZ);
        }
    }

    /// <summary>
    /// Redraws the pager for the current controller without a click sound; it does nothing after
    /// OnLeave, when a coroutine may still finish and call it.
    /// </summary>
    public void refreshUI()
    {
        if (_itemsList == null)
        {
            return;
        }
        PageShow(false, null);
    }

    #region InitUI
    /// <summary>
    /// Adds the hover pop-out to a menu button with a distance of 0.8 and does nothing if any of
    /// the three objects is missing.
    /// </summary>
    private void AddMenuItemPopup(GameObject obj, Transform parent, Transform grandParent)
    {
        if(obj == null || parent == null || grandParent == null)
        {
            return;
        }

        MenuItemPopup itemPopup = obj.AddComponent<MenuItemPopup>();
        itemPopup.m_GrandParentTransform = grandParent;
        itemPopup.m_ParentTransform = parent;
        itemPopup.m_PopupDistance = 0.8f;
    }
    /// <summary>
    /// Finds the page's objects by fixed child names and attaches the hover, audio and click
    /// handlers. The loop counts 10 page buttons and 15 slots must match the prefab, because
    /// FindChild results are used without null checks.
    /// </summary>
    public void InitUI()
    {
        //初始化 3个对象
        _selcBtns = ToolCompents.FindChild(_mainObj, "SelcBtns");
        _page2 = ToolCompents.FindChild(_mainObj, "Page2");
        _mainPanel = ToolCompents.FindChild(_mainObj, "MainPanel");
        _TextCanvas = ToolCompents.FindChild(_mainObj, "TextCanvas");
        _openGamePanel = ToolCompents.FindChild(_mainObj, "OpenGamePanel");
        _tota = ToolCompents.FindChild(_openGamePanel, "tota");
        // The warning panel is a separate prefab opened here and closed by name in OnLeave;
        // CodeJson shows it through ShowNoNetworkTipsIfNeed.
        _warmingPanel = LanguageConfig.Instance.OpenPrefabByName("Warning");
        _warmingPanel.SetActive(false);
        //第一个对象

        _homeBtn = ToolCompents.FindChild(_selcBtns, "Home");
        _videoBtn = ToolCompents.FindChild(_selcBtns, "Video");
        _panoBtn = ToolCompents.FindChild(_selcBtns, "Pano");
        _gameBtn = ToolCompents.FindChild(_selcBtns, "Game");
        _downLoadBtn = ToolCompents.FindChild(_selcBtns, "Download");
        _backBtn = ToolCompents.FindChild(_selcBtns, "Back");
        _noDistortionBtn = ToolCompents.FindChild(_selcBtns, "NoDistortion");
        _antiDistortionBtn = ToolCompents.FindChild(_selcBtns, "AntiDistortion");

        AddMenuItemPopup(_homeBtn, _selcBtns.transform, _mainObj.transform);
        AddMenuItemPopup(_videoBtn, _selcBtns.transform, _mainObj.transform);
        AddMenuItemPopup(_panoBtn, _selcBtns.transform, _mainObj.transform);
        AddMenuItemPopup(_gameBtn, _selcBtns.transform, _mainObj.transform);
        AddMenuItemPopup(_downLoadBtn, _selcBtns.transform, _mainObj.transform);
        AddMenuItemPopup(_noDistortionBtn, _selcBtns.transform, _mainObj.transform);
        AddMenuItemPopup(_antiDistortionBtn, _selcBtns.transform, _mainObj.transform);
        // Shows the distortion button that matches the stored setting, with no sound at start-up.
        SwitchDistortionButtons(false);
        //第二个对象
        _b_FrontBtn2 = ToolCompents.FindChild(_page2, "B_Front2");
        _b_NextBtn2 = ToolCompents.FindChild(_page2, "B_Next2");
        _pageNum2 = ToolCompents.FindChild(_page2, "PageNums");
        PageName = ToolCompents.FindChild(_TextCanvas, "PageName");
        _MoveSpeedPanel = ToolCompents.FindChild(_TextCanvas, "Moviespeed");
        //pageNum
        for (int i = 1; i <= 10; i++)
        {
            GameObject pageNubBtn = ToolCompents.FindChild(_pageNum2, "Page" + i);
            GameObject pageNumText = ToolCompents.FindChild(_TextCanvas, "PageName/Page" + i);
            HPageItemBtn HPageItem = new HPageItemBtn(pageNubBtn, pageNumText);
            HPageItem.index = i;
            EventTriggerListener.Get(pageNubBtn).onClick = ClickPageNumBtn;
            _pageNumList.Add(HPageItem);
        }
        // "Page11" is not a page button but the moving highlight.
        _highlightedPage = ToolCompents.FindChild(_pageNum2, "Page11");
        //加载菜单音效
        if (_enterItemAudio == null)
        {
            // Loaded once and shared by all 15 slots' AudioSources.
            _enterItemAudio = Resources.Load<AudioClip>("Audio/selected");
        }

        //Item
        GameObject itemImageS = ToolCompents.FindChild(_mainObj, "Pics");
        // Slot i (1..15) collects its button, text, speed, UV and background objects. HomeItemData
        // receives slot number i, and the list order makes _itemsList[i-1] that slot.
        for (int i = 1; i <= 15; i++)
        {
            GameObject item = ToolCompents.FindChild(_mainPanel, "Item" + i);
            GameObject backGround = ToolCompents.FindChild(item, "BackGround");
            // Hovering a slot's background shows its action buttons through EnterResBtn.
            EventTriggerListener.Get(backGround).onEnter = EnterResBtn;
            GameObject B_Play = ToolCompents.FindChild(item, "B_Play");
            // Play, icon and kind buttons all go to ClickResItemBtn, which finds the slot from the
            // button's parent.
            EventTriggerListener.Get(B_Play).onClick = ClickResItemBtn;
            GameObject B_icon = ToolCompents.FindChild(item, "B_Icon");
            EventTriggerListener.Get(B_icon).onClick = ClickResItemBtn;
            GameObject B_kind = ToolCompents.FindChild(item, "B_Kind");
            EventTriggerListener.Get(B_kind).onClick = ClickResItemBtn;

            GameObject downloadSpeed = ToolCompents.FindChild(_MoveSpeedPanel, "Item" + i);
            GameObject videoName = ToolCompents.FindChild(_TextCanvas, "MovieName/Item" + i);
            GameObject UV = ToolCompents.FindChild(item, "UV");
            GameObject backgournd_img = ToolCompents.FindChild(itemImageS, "Item" + i);
            //菜单项添加
            AudioSource audio = item.AddComponent<AudioSource>();
            audio.playOnAwake = false;
            audio.clip = _enterItemAudio;
            MenuItemPopup mPopup = item.AddComponent<MenuItemPopup>();
            mPopup.m_EnterAudioEffect = audio;
            mPopup.m_GrandParentTransform = _mainObj.transform;
            mPopup.m_ParentTransform = _mainPanel.transform;
            mPopup.m_IsItemBackgroundIndependent = true;
            mPopup.m_BackgroundImageParentTransform = itemImageS.transform;
            mPopup.m_VideoName = downloadSpeed.transform;
            mPopup.m_DownloadSpeed = videoName.transform;
            mPopup.m_UV = UV;
            mPopup.m_BackgoundImage = backgournd_img.transform;

            // Leaving the slot drops its hover selection.
            EventTriggerListener.Get(item).onExit = ExitItem;

            HomeItemData itemData = new HomeItemData(i, item, videoName, B_Play, B_icon, B_kind, downloadSpeed, UV,backgournd_img);
            _itemsList.Add(itemData);
        }
        // Hovering the empty background hides every slot's buttons.
        _bgImage = ToolCompents.FindChild(_mainObj, "BgImage");
        EventTriggerListener.Get(_bgImage).onEnter = ClickBGImage;

        _startVecZ = _homeBtn.transform.localPosition.z;


        _downLoads = ToolCompents.FindChild(_mainObj, "DownLoads");
        _localVideoHight = ToolCompents.FindChild(_downLoads, "LocalVideo/hight");
       _downGameHight = ToolCompents.FindChild(_downLoads, "hasDownGame/hight");
      _downVideoHight = ToolCompents.FindChild(_downLoads, "hasDownVideo/hight");

        // The Download bar starts with local videos highlighted, matching the sub-controller
        // CreateController selects.
        SetLocalHight(true, false, false);

        // The tips label is optional: any missing level is skipped and the text is set from
        // language string 3.
        _tipsText = ToolCompents.FindChild(_mainObj, "Tips");
        if (_tipsText != null)
        {
            Transform _tipsLabel = _tipsText.transform.FindChild("Text");
            if (_tipsLabel != null)
            {
                Text _tipsTextLabel = _tipsLabel.GetComponent<Text>();
                if (_tipsTextLabel != null)
                {
                    _tipsTextLabel.text = LanguageConfig.Instance.GetLanagueStringByIndex(3);
                }
            }
        }
    }

    //两段式吸附
    public void SelectBtnEffect(bool needPlayAudio)
    {
        // Every tab button first loses its selection, so only the current tab stays selected
        // afterwards.
        RefuseY(_homeBtn);
        RefuseY(_videoBtn);
        RefuseY(_panoBtn);
        RefuseY(_gameBtn);
        RefuseY(_downLoadBtn);
        GameObject selectObj = GetBtnByEnum(_curStateEnum);
        if(selectObj != null)
        {
            // Moves the selected button 2 units against its forward direction over 0.5 s with
            // iTween.
            iTween.MoveTo(selectObj, selectObj.transform.position + selectObj.transform.forward * -2f, 0.5f);
            MenuItemPopup popMenu = selectObj.GetComponent<MenuItemPopup>();
            popMenu.IsSelected = true;
            if(needPlayAudio)
            {
                AudioSource audioSource = selectObj.GetComponent<AudioSource>();
                if(audioSource != null)
                {
                    audioSource.Play();
                }
            }
        }
    }

    /// <summary>
    /// Clears the pop-out selection of a button; objects without MenuItemPopup are left alone.
    /// </summary>
    public void RefuseY(GameObject obj)
    {
        MenuItemPopup btnScript = obj.GetComponent<MenuItemPopup>();
        if(btnScript != null)
        {
            btnScript.IsSelected = false;
        }
    }

    /// <summary>
    /// idex is a 1-based button position in the current window, not a page number; with pages 5..14
    /// shown, page 8 is position 4. An index outside 1..10 leaves the highlight where it was but
    /// still shows it.
    /// </summary>
    public void ShowPageHight(int idex)
    {
        _highlightedPage.SetActive(true);
        for (int i = 0; i < _pageNumList.Count; i++)
        {
            HPageItemBtn pageitem = _pageNumList[i];
            if (pageitem.index == idex)
            {
                _highlightedPage.transform.position = pageitem.imageObj.transform.position;
            }

        }
    }

    /// <summary>
    /// Rebuilds the page-button window of up to ten buttons around the controller's current page.
    /// The pager is hidden when there are no pages, and also on the Home tab unless a kind list is
    /// open. The adjusted startPage is written back into the controller, so the next call starts
    /// from the shifted window. The click sound of obj plays only when requested and obj is not
    /// null.
    /// </summary>
    public void PageShow(bool needPlayAudio, GameObject obj = null)
    {
        int allPage = _curContorller.totalPages;
        if (allPage <= 0)

        {
            if (_page2)
            {
                _page2.SetActive(false);
            }
            if (PageName)
            {
                PageName.SetActive(false);
            }
            return;
        }


        if (isHomeState && isHomeKind == false)
        {
            if (_page2)
            {
                _page2.SetActive(false);
            }
            if (PageName)
            {
                PageName.SetActive(false);
            }
        }
        else
        {
            if (_page2)
            {
                _page2.SetActive(true);
                PageName.SetActive(true);
                int curPage = _curContorller.curPage;
                int startPage = _curContorller.startPage;
                int offsetPage = 0;

                
                Debug.Log("curPage start : " + curPage + ",startPage : " + startPage + " ,offsetPage : " + offsetPage);
                //重置starpage
                if (allPage < 10)
                {
                    startPage = 1;
                }
                else if (curPage == startPage)
                {
                    // Clicking the leftmost button scrolls the window back by 3. Example: pages
                    // 8..17 with page 8 chosen gives a window of 5..14. A result of 0 is raised to
                    // 1 by the check below.
                    startPage = curPage - 3 < 0 ? 1 : curPage - 3;
                }
                else if (curPage == (startPage + 10 - 1) && allPage > 10)
                {
                    // Clicking the rightmost button scrolls forward by 3 unless that would pass
                    // the last page. Example: 20 pages, window 1..10, page 10 gives window 4..13.
                    // With 12 pages the same click gives 12 - 10 + 1 = 3, so the window is 3..12
                    // and ends on the last page.
                    startPage = curPage + 3 > allPage ? allPage - curPage + startPage : startPage + 3;
                }


                if (startPage <= 0)
                {
                    startPage = 1;
                }
                // offsetPage is the current page's position in the new window; in the 4..13
                // example page 10 has offset 6, so button 7 is highlighted.
                _curContorller.startPage = startPage;
                offsetPage = curPage - startPage;
                Debug.Log("curPage end: " + curPage + ",startPage : " + startPage + " ,offsetPage : " + offsetPage);


                // Only min(allPage, 10) buttons are shown and labelled startPage, startPage+1 and
                // so on; the others are hidden.
                int show_size = allPage > 10 ? 10 : allPage;
                for (int i = 0; i < _pageNumList.Count; i++)
                {
                    HPageItemBtn pageitem = _pageNumList[i];
                    if (i >= show_size)
                    {
                        pageitem.Hide();
                    }
                    else
                    {
                        pageitem.Show();
                        pageitem.text.text = (_curContorller.startPage + i).ToString();
                    }
                }

                ShowPageHight(offsetPage + 1);
            }
        }

        if (needPlayAudio && obj != null)
        {
            AudioSource audioSource = obj.GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// Turns on the highlight marker of exactly the Download sub-list button passed as true.
    /// </summary>
    public void SetLocalHight(bool local, bool Game, bool donwVideo)
    {

        _localVideoHight.SetActive(local);
       _downGameHight.SetActive(Game);
      _downVideoHight.SetActive(donwVideo);


    }

    #region Resgister

    //Register
    public void RegisterEvent()
    {
        // Every tab button shares ClickSelcBtns, which tells them apart by the object it receives.
        EventTriggerListener.Get(_homeBtn).onClick = ClickSelcBtns;
        EventTriggerListener.Get(_videoBtn).onClick = ClickSelcBtns;
        EventTriggerListener.Get(_panoBtn).onClick = ClickSelcBtns;
        EventTriggerListener.Get(_gameBtn).onClick = ClickSelcBtns;
        EventTriggerListener.Get(_downLoadBtn).onClick = ClickSelcBtns;
        EventTriggerListener.Get(_backBtn).onClick = ClickBackBtn;
        EventTriggerListener.Get(_noDistortionBtn).onClick = ClickDistortion;
        EventTriggerListener.Get(_antiDistortionBtn).onClick = ClickDistortion;

        //按键二
        EventTriggerListener.Get(_b_FrontBtn2).onClick = Click_Front2;
        EventTriggerListener.Get(_b_NextBtn2).onClick = Click_Next2;
        GameObject localVideo = ToolCompents.FindChild(_downLoads, "LocalVideo");
        EventTriggerListener.Get(localVideo).onClick = ClickLocalVideo;

        GameObject hasDownGame = ToolCompents.FindChild(_downLoads, "hasDownGame");
        EventTriggerListener.Get(hasDownGame).onClick = ClickHasDownGame;

        GameObject hasDownVideo = ToolCompents.FindChild(_downLoads, "hasDownVideo");
        EventTriggerListener.Get(hasDownVideo).onClick = ClickHasDownVideo;

        // The Download bar starts hidden; OnEnter and ClickSelcBtns show it only for the Download
        // tab.
        _downLoads.SetActive(false);


        GameObject canelBtn = ToolCompents.FindChild(_openGamePanel, "btn");
        EventTriggerListener.Get(canelBtn).onClick = ClickCanel;
        // The cancel button is hidden, so the app-store countdown can't be cancelled from the
        // panel while it stays hidden.
        canelBtn.SetActive(false);
        _openGamePanel.SetActive(false);

    }
    #endregion
    #endregion
    #region Controller
    /// <summary>
    /// Builds every tab controller again on each OnEnter, so nothing carries over except what
    /// OnLeave saved in DataInterchange.
    /// </summary>
    public void CreateController()
    {
        _homeCtr = new MainController(GetTypeIDByEnum(HomseStateEnum.Home), this);
        _videoCtr = new IIIContorller(GetTypeIDByEnum(HomseStateEnum.Video3D), this);
        _panoCtr = new IIIContorller(GetTypeIDByEnum(HomseStateEnum.VideoVR), this);
        _gameCtr = new GamesContorller(GetTypeIDByEnum(HomseStateEnum.Game), this);

        _downCtr = new DownController(GetTypeIDByEnum(HomseStateEnum.Game), this);

        // The three Download sub-list controllers use their own IDs 100, 200 and 300 and are
        // swapped into _downCtr with SetCtr.
        _localVideo = new LocalVidelController(100, this);
        _DownGame = new HasDownLocalGameCtr(200, this);
        _DownVideo = new HasDownLocalVidelCtr(300, this);
        // The Download tab starts on local videos, and witchIndex is set to match.
        _downCtr.SetCtr(_localVideo);
        witchIndex = 1;
    }
    #endregion

    #region

    /// <summary>
    /// Cancels the pending app-store launch by removing its countdown timer before OpenGmTimerOver
    /// can run.
    /// </summary>
    public void ClickCanel(GameObject obj)
    {
        Debug.Log("ClickCanel ===== ");
        MTimerManager.Instance.DelTimer(TimerID.TIMER_ID_OPEN_GAME_PANEL);
        _openGamePanel.SetActive(false);
    }

    /// <summary>
    /// Hides the action buttons of all slots when the pointer moves onto the page background.
    /// </summary>
    public void ClickBGImage(GameObject obj)
    {
        for (int i = 0; i < _itemsList.Count; i++)
        {
            _itemsList[i].HideBtn();
        }
    }

    public void EnterItem(GameObject obj)
    {
        MenuItemPopup item = obj.transform.GetComponent<MenuItemPopup>();
        if (item != null)
        {
            item.IsSelected = true;
        }
    }

    public void ExitItem(GameObject obj)
    {
        MenuItemPopup item = obj.transform.GetComponent<MenuItemPopup>();
        if (item != null)
        {
            item.IsSelected = false;
        }
    }
    
    /// <summary>
    /// The slot whose buttons are currently shown, so the next hover can hide them first.
    /// </summary>
    public HomeItemData enterObj;
    public void EnterResBtn(GameObject obj)
    {
        Debug.Log(("EnterResBtn==============: " + obj.name));
        if(enterObj != null) {
            enterObj.HideBtn();
        }
        // The hovered background's parent is the slot object; GetItemDateByBtn matches only filled
        // slots (onlyId > 0), so empty slots show no buttons.
        HomeItemData data = GetItemDateByBtn(obj.transform.parent.gameObject);
        if (data != null)
        {
            enterObj = data;
            data.ShowBtn();
            EnterItem(obj.transform.parent.gameObject);
        }
    }

    //已下载本地视频点击事件

    public void ClickLocalVideo(GameObject obj)
    {
        Debug.Log("ClickLocalVideo");
        // Switching sub-lists clears the grid, makes the local-video controller current for the
        // Download tab and requests its data. witchIndex remembers the choice for ClickSelcBtns
        // and OnLeave. OnEnter also calls this with a null argument, which is not used.
        ClearItemList();
        _downCtr.SetCtr(_localVideo);
        witchIndex = 1;
        _curContorller.ApplyInfo();

        SetLocalHight(true, false, false);
        ShowPageView(false);
    }

     //已下载游戏点击事件

    public void ClickHasDownGame(GameObject obj)
    {
        Debug.Log("ClickHasDownGame");
        // Same sequence as ClickLocalVideo, for the downloaded-games controller (witchIndex 2).
        ClearItemList();
        _downCtr.SetCtr(_DownGame);
        witchIndex = 2;
        _curContorller.ApplyInfo();

        SetLocalHight(false, true, false);
        ShowPageView(false);
    }

    //已下载视频点击事件
    public void ClickHasDownVideo(GameObject obj)
    {
        Debug.Log("ClickHasDownVideo");
        // Same sequence as ClickLocalVideo, for the downloaded-videos controller (witchIndex 3).
        ClearItemList();
        _downCtr.SetCtr(_DownVideo);
        witchIndex = 3;
        _curContorller.ApplyInfo();

        SetLocalHight(false, false, true);
        ShowPageView(false);
    }

    public void ClickResItemBtn(GameObject obj)
    {
        // The clicked button's parent is the slot, so play, icon and kind buttons of one slot all
        // act on the same item.
        HomeItemData data = GetItemDateByBtn(obj.transform.parent.gameObject);
        if (data != null)
        {
            Debug.Log(data.ItemID);
            Debug.Log("type Btn : " + data._type);
            data.TriggerEvent();
            if (_curStateEnum != HomseStateEnum.Home)
            {
                return;
            }
            // Only on the Home tab: a project item opens a paged kind list, so PageShow has to
            // show the pager from now on.
            if (data._type == DataInterType.VideoProject || data._type == DataInterType.GameProject)
            {
                isHomeKind = true;
            }
        }
    }

    public void ClickSelcBtns(GameObject btnObj)
    {
        // Clicking the tab that is already selected does nothing, except on Home, where it returns
        // from an open kind list to the home view.
        if (GetBtnByEnum(_curStateEnum) == btnObj && isHomeState == false)
        {
            return;
        }
        _downLoads.SetActive(false);
        isHomeKind = false;
        if (btnObj == _homeBtn)
        {
            _curStateEnum = HomseStateEnum.Home;
            // Progress polling pauses on Home and the video tabs and resumes on Game and Download,
            // the tabs whose items show download progress.
            StopInVoke();
        }
        else if (btnObj == _videoBtn)
        {
            _curStateEnum = HomseStateEnum.Video3D;
            StopInVoke();
        }
        else if (btnObj == _panoBtn)
        {
            _curStateEnum = HomseStateEnum.VideoVR;
            StopInVoke();
        }
        else if (btnObj == _gameBtn)
        {
            _curStateEnum = HomseStateEnum.Game;
            ResumeTime();
        }
        else if (btnObj == _downLoadBtn)
        {
            _curStateEnum = HomseStateEnum.DownLoad;
            _downLoads.SetActive(true);
            ResumeTime();

            // Restores the highlight of the sub-list last chosen in the Download tab.
            if (witchIndex == 1) {
                SetLocalHight(true, false, false);
            }
            if (witchIndex == 2)
            {
                SetLocalHight(false, true, false);
            }
            if (witchIndex == 3)
            {
                SetLocalHight(false, false, true);
            }
        }
        else
        {
            // An object that is none of the five tab buttons is logged and ignored before any
            // state changes.
            Debug.LogError("click _null btn");
            return;
        }
        ClearItemList();
        // If a kind list is open on Home, SetSellNull is called on it before ApplyInfo asks for
        // data.
        if(isHomeState == true && _curContorller is KindController)
        {
            ((KindController)_curContorller).SetSellNull();
        }
        _curContorller.ApplyInfo();
        SelectBtnEffect(true);
        ShowPageView(false);
    }

    /// <summary>
    /// Sets the count straight to 2, so the on-screen back button starts the exit countdown at
    /// once, like a second Escape press; a following Escape press then cancels it.
    /// </summary>
    public void ClickBackBtn(GameObject obj)
    {
        Debug.Log("返回按钮");
        clickCount = 2;
        ClickBack();
    }

    //click Distortion Buttons
    public void ClickDistortion(GameObject obj)
    {
        // Flips the distortion flag, saves it as 1 or 0 under "distortion", updates the visible
        // button with sound and applies it to the active VR SDK.
        DataInterchange.Instance.distortion = !DataInterchange.Instance.distortion;
        PlayerPrefs.SetInt("distortion", DataInterchange.Instance.distortion ? 1 : 0);
        PlayerPrefs.Save();
        SwitchDistortionButtons(true);
        InitDistortionSetting();
    }

    /// <summary>
    /// Exactly one of the two buttons is visible: the no-distortion button while distortion is on,
    /// the anti-distortion button while it is off.
    /// </summary>
    public void SwitchDistortionButtons(bool playAudio)
    {
        _noDistortionBtn.SetActive(DataInterchange.Instance.distortion);
        _antiDistortionBtn.SetActive(!DataInterchange.Instance.distortion);
        GameObject cur = DataInterchange.Instance.distortion ? _noDistortionBtn : _antiDistortionBtn;
        //重置到未聚焦状态
        Toggle curToggle = cur.GetComponent<Toggle>();
        // Turns the visible button's toggle off, so a press doesn't leave it looking pressed.
        if(curToggle != null)
        {
            curToggle.isOn = false;
        }
        if (playAudio)
        {
            GameObject audioObj = DataInterchange.Instance.distortion ? _noDistortionBtn : _antiDistortionBtn;
            AudioSource curAudio = audioObj.GetComponent<AudioSource>();
            // Sound plays only if the button is active in the hierarchy, because an inactive
            // AudioSource can't play.
            if(audioObj.activeInHierarchy && curAudio != null)
            {
                curAudio.Play();
            }
        }
    }

    /// <summary>
    /// AppstoreVRManager.flag chooses the TORBENIX SDK or the Adapter SDK. Distortion on uses grid-mesh
    /// correction, and off uses none.
    /// </summary>
    public void InitDistortionSetting()
    {
        if (AppstoreVRManager.Instance.flag)
        {
            TORBENIX.Engine.TorbenixManager.SDK.DistortionCorrection = DataInterchange.Instance.distortion ?
                TORBENIX.Engine.TorbenixManager.DistortionCorrectionMethod.DistortionCorrectionMethod_GridMesh :
                TORBENIX.Engine.TorbenixManager.DistortionCorrectionMethod.DistortionCorrectionMethod_NONE;
        }
        else
        {
            Adapter.Engine.AdapterManager.SDK.DistortionCorrection = DataInterchange.Instance.distortion ?
                Adapter.Engine.AdapterManager.DistortionCorrectionMethod.DistortionCorrectionMethod_GridMesh :
                Adapter.Engine.AdapterManager.DistortionCorrectionMethod.DistortionCorrectionMethod_NONE;
        }
    }

    public void ClickPageNumBtn(GameObject obj)
    {
        HPageItemBtn po = GetPageItemByObj(obj);
        if (po != null)
        {
            // The page number is parsed from the button label that PageShow wrote; a non-numeric
            // label throws here.
            int curPage = int.Parse(po.text.text);
            Debug.Log(curPage);
            _curContorller.ChoosePage(curPage);
            // PageShow runs after ChoosePage, so the window shifts if the chosen page was on the
            // first or last button.
            PageShow(true, obj);
        }
    }

    /// <summary>
    /// Finds the page item whose button object is obj, or null.
    /// </summary>
    private HPageItemBtn GetPageItemByObj(GameObject obj)
    {
        HPageItemBtn pitem = null;
        for (int i = 0; i < _pageNumList.Count; i++)
        {
            HPageItemBtn pageitem = _pageNumList[i];
            if (pageitem.imageObj == obj)
            {
                pitem = pageitem;
                break;
            }
        }
        return pitem;
    }

    /// <summary>
    /// The controller moves the page, then the window and highlight are redrawn with the button's
    /// click sound.
    /// </summary>
    public void Click_Front2(GameObject obj)
    {
        Debug.Log("Click_Front2");
        _curContorller.FrontPage();
        PageShow(true, obj);
    }

    public void Click_Next2(GameObject obj)
    {
        Debug.Log("Click_Next2");
        _curContorller.NextPage();
        PageShow(true, obj);
    }

    /// <summary>
    /// Entry points for callers other than the buttons; passing the real button objects makes their
    /// click sounds play.
    /// </summary>
    public void ClickNextPage()
    {
        Debug.Log("ClickNextPage has been called");
        Click_Next2(_b_NextBtn2);
    }

    public void ClickFrontPage()
    {
        Debug.Log("ClickFrontPage has been called");
        Click_Front2(_b_FrontBtn2);
    }

    /// <summary>
    /// Looks up a page item by the number on its label; int.Parse throws if any label checked
    /// before a match is not numeric.
    /// </summary>
    public HPageItemBtn GetHPgaeItemByPage(int curpage)
    {
        HPageItemBtn pitem = null;
        for (int i = 0; i < _pageNumList.Count; i++)
        {
            HPageItemBtn pageitem = _pageNumList[i];
            int pageNumber = int.Parse(pageitem.text.text);
            if (pageNumber == curpage)
            {
                pitem = pageitem;
                break;
            }

        }
        return pitem;
    }
    /// <summary>
    /// Empties every slot, hides its buttons and drops queued image updates, so images for the old
    /// content can't land in the refilled grid.
    /// </summary>
    public void ClearItemList()
    {
        if (_itemsList == null)
        {
            return;
        }
        for (int i = 0; i < _itemsList.Count; i++)
        {
            HomeItemData data = _itemsList[i];
            data.Clear();
            data.HideBtn();
        }
        if (urlQ != null)
        {
            urlQ.Clear();
        }
    }

    /// <summary>
    /// onlyId is the key that image and thumbnail replies use to find their slot. Each handler uses
    /// its own range: home rows 101*(group+1)+row, game info 300+i, local videos 400+i, kind videos
    /// 500+i, kind games 600+i, type lists 601+i, video list 700+i, game list 800+i, downloaded
    /// games 1000+i, downloaded videos 1100+i. IDs of 0 or less never match and return null.
    /// </summary>
    public HomeItemData GetItemDateByOnlyID(int onlyID)
    {
        if (onlyID <= 0)
        {
            return null;
        }
        HomeItemData found = null;
        for (int i = 0; i < _itemsList.Count; i++)
        {
            HomeItemData dataTemp = _itemsList[i];
            if (dataTemp.onlyId > 0 && dataTemp.onlyId == onlyID)
            {
                found = dataTemp;
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// Finds the filled slot (onlyId &gt; 0) whose root object is obj, or null.
    /// </summary>
    public HomeItemData GetItemDateByBtn(GameObject obj)
    {
        HomeItemData found = null;
        for (int i = 0; i < _itemsList.Count; i++)
        {
            HomeItemData dataTemp = _itemsList[i];
            if (dataTemp.onlyId > 0 && obj == dataTemp.UIobj)
            {
                found = dataTemp;
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// Returns the first slot for which isEmeny() is true, or null when none is left; the home-info
    /// coroutine uses it to fill what remains.
    /// </summary>
    public HomeItemData GetItemWithOutEnemy()
    {
        HomeItemData emptyItem = null;
        for (int i = 0; i < _itemsList.Count; i++)
        {
            HomeItemData dataTemp = _itemsList[i];
            if (dataTemp.isEmeny())
            {
                emptyItem = dataTemp;
                break;
            }
        }
        return emptyItem;
    }
    #endregion

    #region callC#Events
    /// <summary>
    /// Parses a native reply and returns its "result" node when the code allows, or null. Callers
    /// stop on null. A missing or non-integer "code" throws here.
    /// </summary>
    private JsonData CodeJson(string json, string tempFunName = "", bool isOpneCode = true)
    {
        JsonData instance = JsonMapper.ToObject(json);
        int code = int.Parse(instance["code"].ToString());
        if (isOpneCode)
        {
            Debug.Log("devlog : tempFunName :" + tempFunName + " ,code : " + code + ", json : " + json);
        }
   
        // Code 0 shows the grid and returns the result. Code 1 hides the grid, shows the warning
        // and returns null. Code 2 shows the grid and the warning and still returns the result.
        // Any other code shows the warning and returns null, leaving the grid as it was.
        switch (code)
        {
            case 0:
                jsonHideObj(true);
                return instance["result"];
            case 1:
                {
                    Debug.Log("code : == 0");
                    jsonHideObj(false);
                    ShowNoNetworkTipsIfNeed();
                    return null;
                }
            case 2:
                jsonHideObj(true);
                //有缓存数据
                ShowNoNetworkTipsIfNeed();
                return instance["result"];
            default:
                ShowNoNetworkTipsIfNeed();
                Debug.Log("no code ====== : " + code);
                return null;
        }
    }

    /// <summary>
    /// Shows or hides the grid, names, speed texts, pager and Download bar together. The Download
    /// bar is then hidden again outside the Download tab, and the pager is hidden again whenever
    /// the current controller is a MainController.
    /// </summary>
    public void jsonHideObj(bool isShow)
    {
        _page2.SetActive(isShow);
        _mainPanel.SetActive(isShow);
        ToolCompents.FindChild(_TextCanvas, "MovieName").SetActive(isShow);
        PageName.SetActive(isShow);
        _MoveSpeedPanel.SetActive(isShow);
        _downLoads.SetActive(isShow);
        if (_curStateEnum != HomseStateEnum.DownLoad)
        {
            _downLoads.SetActive(false);
        }
        if (_curContorller is MainController)
        {
            _page2.SetActive(false);
            PageName.SetActive(false);
        }
    }
    
    /// <summary>
    /// Builds the home view from grouped rows: each array element has a "homeInfoType" and its
    /// rows. Up to 15 rows per group become temporary items, which are then placed into the grid
    /// slots and followed by image and thumbnail requests. It waits 0.01 s per group, so a long
    /// reply is spread over several frames.
    /// </summary>
    private IEnumerator noticHomeInfo_IEumerator(JsonData json)
    {
        JsonData vidoeUrl = new JsonData();
        JsonData homeUrl = new JsonData();
        List<HomeItemData> localVideo = new List<HomeItemData>();
        List<HomeItemData> homeInfo = new List<HomeItemData>();
        List<HomeItemData> downloadedGame = new List<HomeItemData>();
        // The node is round-tripped through ToJson and ToObject to get an independent copy to
        // index into.
        var jsondata = JsonMapper.ToObject(json.ToJson());
        if (jsondata.IsArray)
        {
            int len = jsondata.Count;
            for (int i = 0; i < len; i++)
            {
                yield return new WaitForSeconds(0.01f);
                JsonData item = jsondata[i];
                // "rows" is read as text and parsed again as JSON.
                var data = JsonMapper.ToObject(item["rows"].ToString());
                if (data.IsArray)
                {
                    int datalen = data.Count;
                    for (int j = 0; j < datalen; j++)
                    {
                        // Rows past onePageItemCount - 1 (14) are dropped, because one group can't
                        // fill more than the 15 slots.
                        if (j > (onePageItemCount - 1))
                        {
                            break;
                        }
                        string rowText = data[j].ToString();
                        string tempStr = string.Empty;
                        JsonData temp = new JsonData();
                        HomeItemData hitem = new HomeItemData();
                        // Example: group 0 row 0 is 101, group 0 row 3 is 104, group 2 row 0 is
                        // 303.
                        hitem.onlyId = ((i + 1) * 101 + j);
                        if (isUseJson)
                        {
                            hitem.name = data[j]["name"].ToString();
                            // The fixed "@!130x120" suffix is appended to every icon URL sent for
                            // download.
                            hitem.iconUrl = data[j]["iconUrl"].ToString() + "@!130x120";
                            hitem.filePath = data[j]["filePath"].ToString();

                        }
                        // Local videos request thumbnails from their file path ({onlyId,
                        // filePath}) instead of downloading an image URL.
                        if (item["homeInfoType"].ToString() == "localVideo")
                        {
                            if (!isUseJson)
                            {
                                Debug.Log("localVideo string : " + rowText);
                                // Each extraction passes the text after the previous end marker on
                                // through tempStr, so the fields have to appear in this order.
                                string duration = GetStringCenter(rowText, "duration:", ";onlyId", ref tempStr);
                                string rtType = GetStringCenter(tempStr, "rtType:", ";turnId", ref tempStr);
                                string turnId = GetStringCenter(tempStr, "turnId:", ";filePath", ref tempStr);
                               
                                string filePath = GetStringCenter(tempStr, "filePath:", ";resourceType", ref tempStr);
                                string resourceType = GetStringCenter(tempStr, "resourceType:", ";name", ref tempStr);
                                string name = GetStringCenter(tempStr, "name:", ";iconUrl", ref tempStr);
                                string iconUrl = GetStringCenter(tempStr, "iconUrl:", ";isTopic", ref tempStr);
                               

                                string key = "isTopic:";
                                // The last field has no end marker, so it is taken as everything
                                // after the last "isTopic:".
                                string isTopic = rowText.Substring(rowText.LastIndexOf("isTopic:") + key.Length);

                                hitem.name = name;
                                hitem.iconUrl = iconUrl;
                                hitem.filePath = filePath;

                                hitem.videoDuration = int.Parse(duration);
                                hitem.Lv_resourceType = int.Parse(resourceType);
                            }
                            else
                            {
                                hitem.videoDuration = int.Parse(data[j]["duration"].ToString());
                                hitem.Lv_resourceType = int.Parse(data[j]["resourceType"].ToString());
                            }

                            temp["onlyId"] = hitem.onlyId;
                            temp["filePath"] = hitem.filePath;
                            vidoeUrl.Add(temp);
                            hitem._type = DataInterType.LocalVideo;
                            localVideo.Add(hitem);

                        }
                        // Home recommendations get their item type from isTopic and rtType through
                        // SetTypeToPicWithLocal and request an image by URL.
                        if (item["homeInfoType"].ToString() == "homeInfo")
                        {
                            if (!isUseJson)
                            {
                                Debug.Log("homeInfo string : " + rowText);
                                string rtType = GetStringCenter(rowText, "rtType:", ";turnId", ref tempStr);
                                string turnId = GetStringCenter(tempStr, "turnId:", ";filePath", ref tempStr);
                                string filePath = GetStringCenter(tempStr, "filePath:", ";name", ref tempStr);
                                string name = GetStringCenter(tempStr, "name:", ";iconUrl", ref tempStr);
                                string iconUrl = GetStringCenter(tempStr, "iconUrl:", ";isTopic", ref tempStr);

                                string key = "isTopic:";
                                string isTopic = rowText.Substring(rowText.LastIndexOf("isTopic:") + key.Length);

                                hitem.name = name;
                                hitem.iconUrl = iconUrl;
                                hitem.filePath = filePath;
                                // int.Parse throws if these markers were missing from the text.
                                hitem.SetTypeToPicWithLocal(int.Parse(isTopic), int.Parse(rtType));
                                hitem.resourceID = int.Parse(turnId);
                            }
                            else
                            {
                                hitem.SetTypeToPicWithLocal(int.Parse(data[j]["isTopic"].ToString()), int.Parse(data[j]["rtType"].ToString()));
                                hitem.resourceID = int.Parse(data[j]["turnId"].ToString());
                            }

                            temp["typeId"] = hitem.ItemID;
                            temp["onlyId"] = hitem.onlyId;
                            temp["imageUrl"] = hitem.iconUrl;
                            homeUrl.Add(temp);
                            homeInfo.Add(hitem);

                        }
                        // Downloaded games only keep their package name in JSON mode; they request
                        // an image by URL like home items.
                        if (item["homeInfoType"].ToString() == "downloadedGame")
                        {
                            if (!isUseJson)
                            {
                                Debug.Log("downloadedGame string : " + rowText);
                                string rtType = GetStringCenter(rowText, "rtType:", ";turnId", ref tempStr);
                                string turnId = GetStringCenter(tempStr, "turnId:", ";filePath", ref tempStr);
                                string filePath = GetStringCenter(tempStr, "filePath:", ";name", ref tempStr);
                                string name = GetStringCenter(tempStr, "name:", ";iconUrl", ref tempStr);
                                string iconUrl = GetStringCenter(tempStr, "iconUrl:", ";isTopic", ref tempStr);

                                string key = "isTopic:";
                                string isTopic = rowText.Substring(rowText.LastIndexOf("isTopic:") + key.Length);

                                hitem.name = name;
                                hitem.iconUrl = iconUrl;
                                hitem.filePath = filePath;

                            }
                            else
                            {
                                hitem.gm_packageName = data[j]["packageName"].ToString();
                            }

                            temp["typeId"] = hitem.ItemID;
                            temp["onlyId"] = hitem.onlyId;
                            temp["imageUrl"] = hitem.iconUrl;
                            homeUrl.Add(temp);
                            hitem._type = DataInterType.LocalGame;
                            downloadedGame.Add(hitem);
                        }
                    }
                }
            }
        }

        // Up to three local videos take slots 0, 5 and 10; further ones are skipped.
        List<int> localVideoSlots = new List<int>
        {
            0,
            5,
            10
        };
        Debug.Log("HomeInfoVideo name localVideoCount : " + localVideo.Count);
        if (localVideo.Count > 0)
        {
            for (int i = 0; i < localVideo.Count; i++)
            {
                
                if (i >= 3)
                {
                    continue;
                }
                // The slot's state is set before changeHomeImte, which copies content fields but
                // not the state.
                HomeItemData item = _itemsList[localVideoSlots[i]];
                item._type = DataInterType.LocalVideo;
                item._videoState = HomeGameState.Finish;
                changeHomeImte(item, localVideo[i]);
            }
        }
        // Up to three downloaded games take slots 4, 9 and 14.
        List<int> downloadedGameSlots = new List<int>
        {
            4,
            9,
            14
        };
        if (downloadedGame.Count > 0)
        {
            for (int i = 0; i < downloadedGame.Count; i++)
            {
                if (i >= 3)
                {
                    continue;
                }
                HomeItemData item = _itemsList[downloadedGameSlots[i]];
                item._type = DataInterType.LocalGame;
                item._gameState = HomeGameState.Installed;
                changeHomeImte(item, downloadedGame[i]);
            }
        }


        {
            // Home recommendations fill, in order, the slots that isEmeny still reports as empty
            // after the fixed placements; items beyond that are dropped.
            for (int i = 0; i < homeInfo.Count; i++)
            {
                HomeItemData temp = homeInfo[i];
                HomeItemData item = GetItemWithOutEnemy();
                if (item != null)
                {
                    changeHomeImte(item, temp);
                }
            }
        }


        // The grid is redrawn before the requests go out, so names show while images are still
        // loading.
        refreshUI();

        // Both requests are sent even when empty; the replies come back through
        // noticeLocalVideoThumbs and noticeResourceImage.
        _appStroeUnity.callLocalVodeoThumbs(vidoeUrl.ToJson());
        _appStroeUnity.callResourceImage(homeUrl.ToJson());

    }
    public void noticHomeInfo(string tempCodejson)
    {
        // A reply is dropped if the user has meanwhile left the home view, for example by opening
        // a kind list or another tab.
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson, "noticHomeInfo");
        if (arrs == null)
        {
            Debug.Log("noticeHomeInfo json = null !");
            return;
        }
        _mainObj.SetActive(true);
        ClearItemList();
        // The work runs as a coroutine on the ClientDaemon singleton; this state only starts it.
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(noticHomeInfo_IEumerator(arrs));
    }

    /// <summary>
    /// Copies the content and identity fields of a parsed item into a grid slot; the slot's UI
    /// objects and the video and game states stay as they are.
    /// </summary>
    private void changeHomeImte(HomeItemData item, HomeItemData temp)
    {
        item.name = temp.name;
        item.iconUrl = temp.iconUrl;
        item.filePath = temp.filePath;
        item.onlyId = temp.onlyId;
        item._type = temp._type;
        item.resourceID = temp.resourceID;
        item.videoDuration = temp.videoDuration;
        item.Lv_resourceType = temp.Lv_resourceType;

        item.gm_packageName = temp.gm_packageName;
    }

    /// <summary>
    /// Applies a dequeued image, or drops it if no slot carries that onlyId any more, for example
    /// after the grid was cleared.
    /// </summary>
    private void processPicUrl(UrlData d)
    {
        HomeItemData item = GetItemDateByOnlyID(d.onlyID);
        if (item != null)
        {
            item.SetImage(d.imagePath);
        }
    }

    public void noticeResourceImage(string tempCodejson)
    {
        JsonData arrs = CodeJson(tempCodejson, "noticeResourceImage");
        if (arrs == null)
        {
            return;
        }
        Debug.Log("noticeResourceImage=== : json" + arrs.ToJson());
        try
        {
            // The result is one object {typeId, onlyId, iconPath}; only onlyId and iconPath are
            // used.
            JsonData d = JsonMapper.ToObject(arrs.ToJson());
            
            int typeId = int.Parse(d["typeId"].ToString());
            int onlyId = int.Parse(d["onlyId"].ToString());
            string iconPath = d["iconPath"].ToString();
            HomeItemData item = GetItemDateByOnlyID(onlyId);
            if (item != null)
            {
                // Queued only while a matching slot exists; Update applies it later. Any parse
                // error is logged and the reply ignored.
                urlQ.Enqueue(new UrlData(onlyId, iconPath));
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
    }

    public void noticeLocalVideoThumbs(string tempCodejson)
    {
        JsonData arrs = CodeJson(tempCodejson, "noticeLocalVideoThumbs");
        if (arrs == null)
        {
            return;
        }
        Debug.Log("noticeLocalVideoThumbs============ json :" + arrs);
        try
        {
            int onlyId = -10;
            string  iconPath = string.Empty;
            // The thumbnail reply is one object; in text mode it is "onlyId:...;iconPath:...",
            // with iconPath taken as everything after its key.
            if (isUseJson)
            {
                JsonData d = JsonMapper.ToObject(arrs.ToJson());
                onlyId = int.Parse(d["onlyId"].ToString());
                iconPath = d["iconPath"].ToString();
            }
            else
            {
                string resultText = arrs.ToString();
                string rest = string.Empty;

                string id = GetStringCenter(resultText, "onlyId:", ";iconPath", ref rest);
                string key = "iconPath:";
                iconPath = rest.Substring(rest.LastIndexOf("iconPath:") + key.Length);
                
                onlyId = int.Parse(id);
            }

            HomeItemData item = GetItemDateByOnlyID(onlyId);
            if (item != null)
            {
                // Like noticeResourceImage, the path is queued rather than applied inside the
                // callback.
                urlQ.Enqueue(new UrlData(onlyId, iconPath));
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
    }
    
    /// <summary>
    /// Total item count for the video and game type lists: it sets up paging through Init(size,
    /// 15). It is ignored on Home, and a size of 0 or less hides the pager instead.
    /// </summary>
    public void noticeDataTypeSize(string tempCodejson)
    {
        JsonData arrs = CodeJson(tempCodejson, "noticeDataTypeSize");
        if (arrs == null)
        {
            return;
        }
        Debug.Log("noticeDataTypeSize =================== ： " + arrs);
        // The result is a bare number, so a non-integer result throws here.
        int size = int.Parse(arrs.ToString());

        if (isHomeState == true)
        {
            return;
        }
        if (size <= 0)
        {
            _page2.SetActive(false);
            PageName.SetActive(false);
        }
        else
        {
            ((IIIContorller)_curContorller).Init(size, onePageItemCount);
        }
    }

    public void noticeDataTypeResources(string tempCodejson)
    {

        JsonData arrs = CodeJson(tempCodejson, "noticeDataTypeResources");
        if (arrs == null)
        {
            return;
        }
        Debug.Log("noticeDataTypeResources json : " + arrs);
        DataInterType tempType = DataInterType.Null;
        // The slot type follows the current tab: video tabs make VideoDetails, Game makes
        // GameDetails, any other tab keeps Null.
        if (_curStateEnum == HomseStateEnum.Video3D || _curStateEnum == HomseStateEnum.VideoVR)
        {
            tempType = DataInterType.VideoDetails;
        }
        if (_curStateEnum == HomseStateEnum.Game)
        {
            tempType = DataInterType.GameDetails;
        }
        // onlyStart 600 gives these slots onlyIds 601..615.
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(openJson(arrs, tempType, 600));
    }

    public void noticeVideoList(string tempCodejson)
    {
        // Only accepted while the home view is current, like the other home-list replies.
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson, "noticeVideoList");
        if (arrs == null)
        {
            return;
        }
        Debug.Log("noticeVideoList : json :" + arrs);
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(noticeVideoList_IE(arrs));
    }


    /// <summary>
    /// Fills up to 15 slots in order from the video list, gives them onlyIds 700+i, redraws and
    /// after 0.01 s asks for their images.
    /// </summary>
    private IEnumerator noticeVideoList_IE(JsonData json)
    {
        JsonData urls = new JsonData();
        JsonData jsondata = JsonMapper.ToObject(json.ToJson());
        if (jsondata.IsArray)
        {
            int len = jsondata.Count;
            for (int i = 0; i < len; i++)
            {
                if (i > (onePageItemCount - 1))
                {
                    break;
                }
                HomeItemData item = _itemsList[i];
                JsonData js = jsondata[i];
                item.name = js["name"].ToString();
                item.iconUrl = js["iconUrl"].ToString() + "@!130x120";
                item.onlyId = i + 700;
                item.resourceID = int.Parse(js["resourceId"].ToString());
                item.typeid = int.Parse(js["typeId"].ToString());
                JsonData temp = new JsonData();
                temp["typeId"] = item.ItemID;
                temp["onlyId"] = item.onlyId;
                temp["imageUrl"] = item.iconUrl;
                urls.Add(temp);
                // The empty branch keeps videoDuration on the video tabs and zeroes it on any
                // other tab; the reply carries no duration.
                if (_curStateEnum == HomseStateEnum.Video3D || _curStateEnum == HomseStateEnum.VideoVR)
                {
                }
                else
                {
                    item.videoDuration = 0;
                }
                item._type = DataInterType.VideoDetails;
            }
        }
        refreshUI();
        yield return new WaitForSeconds(0.01f);
        _appStroeUnity.callResourceImage(urls.ToJson());
    }

    public void noticeGameList(string tempCodejson)
    {
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson, "noticeGameList");
        if (arrs == null)
        {
            return;
        }
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(noticeGameList_IE(arrs));
    }

    /// <summary>
    /// Same layout as the video list, for games: onlyIds 800+i and type GameDetails, with one
    /// frame-spacing wait before and one after the redraw.
    /// </summary>
    private IEnumerator noticeGameList_IE(JsonData json)
    {
        JsonData urls = new JsonData();
        JsonData jsondata = JsonMapper.ToObject(json.ToJson());
        if (jsondata.IsArray)
        {
            int len = jsondata.Count;
            for (int i = 0; i < len; i++)
            {
                if (i > 14)
                {
                    break;
                }
                HomeItemData item = _itemsList[i];
                JsonData js = jsondata[i];
                item.name = js["name"].ToString();
                item.iconUrl = js["iconUrl"].ToString() + "@!130x120";
                item.onlyId = i + 800;
                item.resourceID = int.Parse(js["resourceId"].ToString());
                item.typeid = int.Parse(js["typeId"].ToString());
                JsonData temp = new JsonData();
                temp["typeId"] = item.ItemID;
                temp["onlyId"] = item.onlyId;
                temp["imageUrl"] = item.iconUrl;
                urls.Add(temp);
                if (_curStateEnum == HomseStateEnum.Video3D || _curStateEnum == HomseStateEnum.VideoVR)
                {
                }
                else
                {
                    item.videoDuration = 0;
                }
                item._type = DataInterType.GameDetails;
            }
        }
        yield return new WaitForSeconds(0.01f);
        refreshUI();
        yield return new WaitForSeconds(0.01f);
        _appStroeUnity.callResourceImage(urls.ToJson());
    }

    //截取字符串中某段字符
    //SourceStr 要截取的字符串,StartStr 要截取的起始位置 EndStr 要截取的结束位置,lastStr EndStr剩余的字符串

    private string GetStringCenter(string SourceStr, string StartStr, string EndStr, ref string lastStr)
    {
        // Returns the text between StartStr and EndStr and puts EndStr and everything after it
        // into lastStr, so the next call starts at the following key. Example: on
        // "duration:12;resourceId:5;..." with "duration:" and ";resourceId" Start is 0 + 9 = 9 and
        // End is 11. It returns "12" and lastStr becomes ";resourceId:5;...".
        int Start, End;
        Start = SourceStr.IndexOf(StartStr) + StartStr.Length;
        End = SourceStr.IndexOf(EndStr);
        // End is searched from the start of SourceStr, not after Start. When the end marker is not
        // found the result is null and lastStr is left unchanged.
        if (Start > 0 && End > 0)
        {
            lastStr = SourceStr.Substring(End);
            return SourceStr.Substring(Start, End - Start);
        }
        else
        {
            return null;
        }
    }


    /// <summary>
    /// Fills up to 15 slots from rows in the "key:value;" text form, with the keys in a fixed
    /// order, and assigns onlyIds onlyStart+1 onwards. It clears the grid first and asks for images
    /// after one short wait.
    /// </summary>
    IEnumerator openJson(JsonData json, DataInterType tempType, int onlyStart)
    {

        ClearItemList();
        JsonData urls = new JsonData();
        if (json.IsArray)
        {
            for (int i = 0; i < json.Count; i++)
            {
                if (i > 14)
                {
                    break;
                }
                string rowText = json[i].ToString();
                string tempStr = string.Empty;

                // The onlyId in the text is parsed but not used; the slot's onlyId comes from
                // onlyStart instead.
                string duration = GetStringCenter(rowText, "duration:", ";resourceId", ref tempStr);
                string resourceId = GetStringCenter(tempStr, "resourceId:", ";onlyId", ref tempStr);
                string onlyId = GetStringCenter(tempStr, "onlyId:", ";status", ref tempStr);
                string status = GetStringCenter(tempStr, "status:", ";filePath", ref tempStr);
                string filePath = GetStringCenter(tempStr, "filePath:", ";resourceType", ref tempStr);
                string resourceType = GetStringCenter(tempStr, "resourceType:", ";name", ref tempStr);

                string name = GetStringCenter(tempStr, "name:", ";iconUrl", ref tempStr);
                string iconUrl = GetStringCenter(tempStr, "iconUrl:", ";typeId", ref tempStr);
                string key = "typeId:";
                // typeId is the last field, so it is everything after the last "typeId:".
                string typeId = rowText.Substring(rowText.LastIndexOf("typeId:") + key.Length);

                HomeItemData item = _itemsList[i];
                item.name = name;
                item.iconUrl = iconUrl + "@!130x120";
                // Example: with onlyStart 600, row 0 gets 601 and row 14 gets 615.
                item.onlyId = i + 1 + onlyStart;
                item.resourceID = int.Parse(resourceId);
                item.typeid = int.Parse(typeId);
                // Only the video tabs keep duration, file path, resource type and status; other
                // tabs get duration 0.
                if (_curStateEnum == HomseStateEnum.Video3D || _curStateEnum == HomseStateEnum.VideoVR)
                {
                    item.videoDuration = int.Parse(duration);
                    item.filePath = filePath;
                    item.Lv_resourceType = int.Parse(resourceType);
                    item.SetGameStatusByString(status);
                }
                else
                {
                    item.videoDuration = 0;
                }
                item._type = tempType;

                JsonData temp = new JsonData();
                temp["typeId"] = item.ItemID;
                temp["onlyId"] = item.onlyId;
                temp["imageUrl"] = item.iconUrl;
                urls.Add(temp);
            }
        }
        refreshUI();
        yield return new WaitForSeconds(0.01f);
        _appStroeUnity.callResourceImage(urls.ToJson());
    }

    /// <summary>
    /// Total count for the Game tab, accepted only while the game controller is current; the size
    /// reaches Init or hides the pager as in noticeDataTypeSize.
    /// </summary>
    public void noticeGameInfoSize(string tempCodejson)
    {
        if (_curContorller != _gameCtr)
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson, "noticeGameInfoSize");
        if (arrs == null)
        {
            return;
        }
        Debug.Log("noticeGameInfoSize == json :" + tempCodejson);
        int size = int.Parse(arrs.ToString());

        if (isHomeState == true)
        {
            return;
        }
        if (size <= 0)
        {
            _page2.SetActive(false);
            PageName.SetActive(false);
        }
        else
        {
            _curContorller.Init(size, onePageItemCount);
        }
    }

    /// <summary>
    /// Fills the Game tab synchronously, accepted only while the game controller is current. Game
    /// rows carry "iconPath" and "id" instead of "iconUrl" and "resourceId", plus package name,
    /// status and download URL.
    /// </summary>
    public void noticeGameInfo(string tempCodejson)
    {
        if (_curContorller != _gameCtr)
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson, "noticeGameInfo");
        if (arrs == null)
        {
            return;
        }

       
        Debug.Log("noticeGameInfo ==== json : " + arrs.ToString());
        ClearItemList();

        try
        {


            JsonData urls = new JsonData();
            JsonData jsondata = JsonMapper.ToObject(arrs.ToJson());
            if (jsondata.IsArray)
            {
                int len = jsondata.Count;
                for (int i = 0; i < len; i++)
                {
                    // continue, not break: rows past 14 are skipped, but the loop still walks the
                    // rest of the array.
                    if (i > 14)
                    {
                        continue;
                    }
                    HomeItemData item = _itemsList[i];


                    JsonData js = jsondata[i];
                    item.name = js["name"].ToString();
                    item.iconUrl = js["iconPath"].ToString() + "@!130x120";
                    // Game slots get onlyIds 300+i.
                    item.onlyId = i + 300;
                    item.resourceID = int.Parse(js["id"].ToString());
                    item.gm_resourceType = int.Parse(js["resourceType"].ToString());
                    item.gm_packageName = js["packageName"].ToString();
                    item.SetGameStatusByString(js["status"].ToString());
                    item.downUrl = js["downUrl"].ToString();
                    item._type = DataInterType.GameDetails;


                    JsonData temp = new JsonData();
                    temp["typeId"] = item.ItemID;
                    temp["onlyId"] = item.onlyId;
                    temp["imageUrl"] = item.iconUrl;

                    urls.Add(temp);
                }
                
            }
            // Redraw and image request happen only if every row parsed; the catch logs the error
            // and leaves the slots filled up to that point.
            refreshUI();
            _appStroeUnity.callResourceImage(urls.ToJson());
            




        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
    }

    /// <summary>
    /// Finds a slot by resource ID for progress updates; there is no break, so with duplicates the
    /// last matching slot wins, and null means no match.
    /// </summary>
    public HomeItemData GetHomeItemByResourceID(int id)
    {
        HomeItemData item = null;
        for (int i = 0; i < _itemsList.Count; i++)
        {
            HomeItemData tempItem = _itemsList[i];
            if (tempItem.resourceID == id)
            {
                item = tempItem;
            }
        }
        return item;
    }

    /// <summary>
    /// Shared count handler for the Download sub-lists; the downloaded-game and downloaded-video
    /// size handlers check the controller and then delegate here, while this one has no controller
    /// check of its own.
    /// </summary>
    public void noticeLocalVideoSize(string tempCodejson)
    {
        JsonData arrs = CodeJson(tempCodejson, "noticeLocalVideoSize");
        if (arrs == null)
        {
            return;
        }
        int size = int.Parse(arrs.ToString());

        if (isHomeState == true)
        {
            return;
        }
        if (size <= 0)
        {
            _page2.SetActive(false);
            PageName.SetActive(false);
        }
        else
        {
            _curContorller.Init(size, onePageItemCount);
        }
    }

    /// <summary>
    /// Fills up to 15 slots from local-video records ("id", "title", "path", "resourceType",
    /// "duration"), marks them finished and asks for thumbnails by file path.
    /// </summary>
    private IEnumerator noticeLocalVideoInfo_IE(JsonData json)
    {
        Debug.Log("callLocalVideoInfo end1 : " + Time.realtimeSinceStartup);
        JsonData urls = new JsonData();
        JsonData jsondata = JsonMapper.ToObject(json.ToJson());
        if (jsondata.IsArray)
        {
            int len = jsondata.Count;
            for (int i = 0; i < len; i++)
            {
                if (i > 14)
                {
                    break;
                }
                JsonData temp = jsondata[i];

                HomeItemData item = _itemsList[i];
                item.resourceID = int.Parse(temp["id"].ToString());
                item.name = temp["title"].ToString();
                item.filePath = temp["path"].ToString();
                Debug.Log("item.Lv_resourceType : " + int.Parse(temp["resourceType"].ToString()));
                item.Lv_resourceType = int.Parse(temp["resourceType"].ToString());
                // Local videos get onlyIds 400+i, which noticeLocalVideoThumbs later matches.
                item.onlyId = i + 400;
                item._videoState = HomeGameState.Finish;
                item.videoDuration = int.Parse(temp["duration"].ToString());
                item._type = DataInterType.LocalVideo;
                JsonData tempUrl = new JsonData();
                tempUrl["onlyId"] = item.onlyId;
                tempUrl["filePath"] = item.filePath;
                urls.Add(tempUrl);


            }
        }
        yield return new WaitForSeconds(0.01f);
        refreshUI();
        yield return new WaitForSeconds(0.01f);
        // Thumbnails are requested only after the redraw, so names appear first.
        _appStroeUnity.callLocalVodeoThumbs(urls.ToJson());
        Debug.Log("callLocalVideoInfo end2 : " + Time.realtimeSinceStartup);
    }

    public void noticeLocalVideoInfo(string tempCodejson)
    {
        if (_curContorller != _localVideo)
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson, "noticeLocalVideoInfo");
        if (arrs == null)
        {
            return;
        }
        ClearItemList();
        Debug.Log("noticeLocalVideoInfo json : " + arrs);
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(noticeLocalVideoInfo_IE(arrs));
    }
    
    /// <summary>
    /// Accepted only while the downloaded-games controller is current, then treated like any other
    /// list count.
    /// </summary>
    public void noticeDownloadedGameInfoSize(string tempCodejson)
    {
        if (_curContorller != _DownGame)
        {
            return;
        }
        Debug.Log("noticeDownloadedGameInfoSize json : " + tempCodejson);
        noticeLocalVideoSize(tempCodejson);
    }

    /// <summary>
    /// Fills slots from downloaded-game records and requests their images by URL; redraw and
    /// request happen only when the result is an array.
    /// </summary>
    private IEnumerator noticeDownloadedGameInfo_IE(JsonData json)
    {
        Debug.Log("noticeDownloadedGameInfo_IE start : " + Time.realtimeSinceStartup);
        JsonData urls = new JsonData();
        JsonData jsondata = JsonMapper.ToObject(json.ToJson());
        if (jsondata.IsArray)
        {
            int len = jsondata.Count;
            for (int i = 0; i < len; i++)
            {
                if (len > 15)
                {
                    break;
                }
                JsonData temp = jsondata[i];

                HomeItemData item = _itemsList[i];
                item.name = temp["name"].ToString();
                item.iconUrl = temp["iconUrl"].ToString() + "@!130x120";
                // Downloaded games get onlyIds 1000+i.
                item.onlyId = i + 1000;
                item.resourceID = int.Parse(temp["resourceId"].ToString());
                item.gm_resourceType = int.Parse(temp["type"].ToString());
                item.gm_packageName = temp["packageName"].ToString();
                item.filePath = temp["filePath"].ToString();
                item.SetGameStatusByString(temp["status"].ToString());
                item.downUrl = temp["downUrl"].ToString();
                item._type = DataInterType.LocalGame;

                JsonData sendUrl = new JsonData();
                // Here typeId carries the resource ID, not ItemID as in the other lists.
                sendUrl["typeId"] = item.resourceID;
                sendUrl["onlyId"] = item.onlyId;
                sendUrl["imageUrl"] = item.iconUrl;
                urls.Add(sendUrl);
            }
            Debug.Log("noticeDownloadedGameInfo_IE end: " + Time.realtimeSinceStartup);
            yield return new WaitForSeconds(0.01f);
            refreshUI();
            _appStroeUnity.callResourceImage(urls.ToJson());
        }
    }

    /// <summary>
    /// Accepted only while the downloaded-games sub-list is shown; clears the grid before the
    /// coroutine refills it.
    /// </summary>
    public void noticeDownloadedGameInfo(string tempCodejson)
    {
        if (_curContorller != _DownGame)
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson, "noticeDownloadedGameInfo");
        if (arrs == null)
        {
            return;
        }
        Debug.Log("noticeDownloadedGameInfo json : " + arrs.ToString());
        ClearItemList();
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(noticeDownloadedGameInfo_IE(arrs));
    }



    /// <summary>
    /// Accepted only while the downloaded-videos controller is current, then handled by the shared
    /// count logic.
    /// </summary>
    public void noticeDownloadedVideoSize(string tempCodejson)
    {
        if (_curContorller != _DownVideo)
        {
            return;
        }
        Debug.Log("noticeDownloadedVideoSize json : " + tempCodejson);
        noticeLocalVideoSize(tempCodejson);
    }


    /// <summary>
    /// Fills slots from downloaded-video records; "type" becomes Lv_resourceType and "status" sets
    /// the item state.
    /// </summary>
    private IEnumerator noticeDownloadedVideoInfo_IE(JsonData json)
    {
        JsonData urls = new JsonData();
        JsonData jsondata = JsonMapper.ToObject(json.ToJson());
        if (jsondata.IsArray)
        {
            int len = jsondata.Count;
            for (int i = 0; i < len; i++)
            {
                if (len > 15)
                {
                    break;
                }
                JsonData temp = jsondata[i];

                HomeItemData item = _itemsList[i];

                item.name = temp["name"].ToString();
                item.iconUrl = temp["iconUrl"].ToString() + "@!130x120";
                // Downloaded videos get onlyIds 1100+i.
                item.onlyId = i + 1100;
                item.resourceID = int.Parse(temp["resourceId"].ToString());
                item.filePath = temp["filePath"].ToString();
                item.Lv_resourceType = int.Parse(temp["type"].ToString());
                item._type = DataInterType.LocalVideo;
                item.SetGameStatusByString(temp["status"].ToString());
                JsonData sendUrl = new JsonData();
                sendUrl["typeId"] = item.resourceID;
                sendUrl["onlyId"] = item.onlyId;
                sendUrl["imageUrl"] = item.iconUrl;
                urls.Add(sendUrl);
            }
        }
        yield return new WaitForSeconds(0.01f);
        refreshUI();
        _appStroeUnity.callResourceImage(urls.ToJson());
    }

    /// <summary>
    /// Accepted only while the downloaded-videos sub-list is shown; clears the grid before the
    /// coroutine refills it.
    /// </summary>
    public void noticeDownloadedVideoInfo(string tempCodejson)
    {
        if (_curContorller != _DownVideo)
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson, "noticeDownloadedVideoInfo");
        if (arrs == null)
        {
            return;
        }
        Debug.Log("noticeDownloadedVideoInfo json : " + tempCodejson);
        ClearItemList();
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(noticeDownloadedVideoInfo_IE(arrs));
    }

    #region 进度条
    public void StartInvoke()
    {
        // Polls download progress every 2 s. The int.MaxValue count keeps it running for the life
        // of the page, and OnLeave deletes it.
        MTimerManager.Instance.CreateTimer(TimerID.TIMER_ID_GAME_INFO, int.MaxValue, 2f, callDownloadItemProgress, OverCall);
    }

    /// <summary>
    /// Pauses polling without deleting the timer, so ResumeTime can continue it.
    /// </summary>
    public void StopInVoke()
    {

        MTimerManager.Instance.StopTimer(TimerID.TIMER_ID_GAME_INFO);

    }

    public void ResumeTime()
    {

        MTimerManager.Instance.ResumeTimer(TimerID.TIMER_ID_GAME_INFO);
    }

    /// <summary>
    /// If the polling timer ever ends, it is recreated with a 1 s interval instead of 2 s.
    /// </summary>
    public void OverCall(float tiems)
    {
        MTimerManager.Instance.DelTimer(TimerID.TIMER_ID_GAME_INFO);
        MTimerManager.Instance.CreateTimer(TimerID.TIMER_ID_GAME_INFO, int.MaxValue, 1f, callDownloadItemProgress, OverCall);
    }

    /// <summary>
    /// The native side answers through noticeDownloadingItemInfo.
    /// </summary>
    public void callDownloadItemProgress(float tim)
    {
        _appStroeUnity.callDownloadItemProgress();
    }

    /// <summary>
    /// Updates progress on slots whose resource ID matches an entry. Each entry carries id,
    /// totalSize, downLength and speed; speed is only logged. A value that doesn't fit an int
    /// throws, and the catch ends the processing of the remaining entries.
    /// </summary>
    public void noticeDownloadingItemInfo(string tempCodejson)
    {
        JsonData arrs = CodeJson(tempCodejson, "noticeDownloadingItemInfo");
        if (arrs == null)
        {
            return;
        }
        try
        {


            JsonData urls = new JsonData();
            JsonData jsondata = JsonMapper.ToObject(arrs.ToJson());
            if (jsondata.IsArray)
            {

                int len = jsondata.Count;
                for (int i = 0; i < len; i++)
                {

                    JsonData item = jsondata[i];
                    int id = int.Parse(item["id"].ToString());
                    HomeItemData _item = GetHomeItemByResourceID(id);
                    if (_item != null)
                    {
                        // SetSpeed receives (downloaded, total) in that order.
                        int totalSize = int.Parse(item["totalSize"].ToString());
                        int downLength = int.Parse(item["downLength"].ToString());
                        int speed = int.Parse(item["speed"].ToString());
                        Debug.Log("speed : " + speed);
                        _item.SetSpeed(downLength, totalSize);
                        _item.SetGameSprite();
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
    }


    #endregion

    #region 主页推荐界面

    //第一个接口创建菜单项

    #region callVideoListByMarkSize

    /// <summary>
    /// 进入3D视频项目    (4处点击)
    /// </summary>
    public void callVideoListByMarkSize(int turnid)
    {
        // Only from the plain home view: the home controller must be current and the Home tab
        // selected. Type 10001 with the clicked turnid opens a video kind list, and ApplyInfo on
        // the new current controller requests it.
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        if (isHomeState == false)
        {
            return;
        }
        Debug.Log("======================2222=======");

        ((MainController)_curContorller).CreateKindController(10001, turnid);
        _curContorller.ApplyInfo();
    }

    /// <summary>
    /// Count for a video kind list; it is parsed before the Home check, so a non-numeric result
    /// throws even when the reply is then ignored.
    /// </summary>
    public void noticeVideoListMarkSize(string tempCodejson)
    {
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson);
        if (arrs == null)
        {
            return;
        }
        int size = int.Parse(arrs.ToString());

        if (isHomeState == false)
        {
            return;
        }
        Debug.Log("noticeVideoListMarkSize size : " + size);

        if (size <= 0)
        {
            _page2.SetActive(false);
            PageName.SetActive(false);
        }
        else
        {
            _curContorller.Init(size, onePageItemCount);
        }
    }

    /// <summary>
    /// Fills up to 15 slots from a video kind list with onlyIds 500+i, including duration, resource
    /// type and file path, and then requests their images.
    /// </summary>
    private IEnumerator noticeVideoListMark_IE(JsonData json)
    {
        JsonData urls = new JsonData();
        JsonData jsondata = JsonMapper.ToObject(json.ToJson());
        if (jsondata.IsArray)
        {
            int len = jsondata.Count;
            for (int i = 0; i < len; i++)
            {
                if (i > 14)
                {
                    break;
                }
                HomeItemData item = _itemsList[i];
                JsonData js = jsondata[i];
                item.name = js["name"].ToString();
                item.iconUrl = js["iconUrl"].ToString() + "@!130x120";
                item.onlyId = i + 500;
                item.resourceID = int.Parse(js["resourceId"].ToString());
                item.videoDuration = int.Parse(js["duration"].ToString());
                item.Lv_resourceType = int.Parse(js["resourceType"].ToString());
                item.filePath = js["filePath"].ToString();
                JsonData temp = new JsonData();
                temp["typeId"] = item.ItemID;
                temp["onlyId"] = item.onlyId;
                temp["imageUrl"] = item.iconUrl;
                urls.Add(temp);
                item._type = DataInterType.VideoDetails;
            }
        }
        
        refreshUI();
        yield return new WaitForSeconds(0.01f);
        _appStroeUnity.callResourceImage(urls.ToJson());
    }

    /// <summary>
    /// Accepted only while the home view is current, which includes an open kind list; clears the
    /// grid before refilling.
    /// </summary>
    public void noticeVideoListMark(string tempCodejson)
    {
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson);
        if (arrs == null)
        {
            return;
        }
        ClearItemList();
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(noticeVideoListMark_IE(arrs));
    }

    #endregion

    #region callGameListByMarkSize

    /// <summary>
    /// 进入游戏项目 (4处点击)
    /// </summary>
    public void callGameListByMarkSize(int turnid)
    {
        // Same as callVideoListByMarkSize, but type 10002 opens a game kind list.
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        if (isHomeState == false)
        {
            return;
        }
        ((MainController)_curContorller).CreateKindController(10002, turnid);
        _curContorller.ApplyInfo();
    }

    /// <summary>
    /// Count for a game kind list, handled like noticeVideoListMarkSize.
    /// </summary>
    public void noticeGameListMarkSize(string tempCodejson)
    {
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson);
        if (arrs == null)
        {
            return;
        }
        int size = int.Parse(arrs.ToString());

        if (isHomeState == false)
        {
            return;
        }
        if (size <= 0)
        {
            _page2.SetActive(false);
            PageName.SetActive(false);
        }
        else
        {
            _curContorller.Init(size, onePageItemCount);
        }
    }

    /// <summary>
    /// Fills up to 15 slots from a game kind list with onlyIds 600+i, package name and status, and
    /// then requests their images.
    /// </summary>
    private IEnumerator noticeGameListMark_IE(JsonData json)
    {
        JsonData urls = new JsonData();
        JsonData jsondata = JsonMapper.ToObject(json.ToJson());
        if (jsondata.IsArray)
        {
            int len = jsondata.Count;
            for (int i = 0; i < len; i++)
            {
                if (i > 14)
                {
                    break;
                }
                HomeItemData item = _itemsList[i];
                JsonData js = jsondata[i];
                item.name = js["name"].ToString();
                item.iconUrl = js["iconUrl"].ToString() + "@!130x120";
                item.onlyId = i + 600;
                item.resourceID = int.Parse(js["resourceId"].ToString());
                item.gm_packageName = js["packageName"].ToString();
                Debug.Log("GameImage : " + item.iconUrl);

                item.SetGameStatusByString(js["status"].ToString());
                JsonData temp = new JsonData();
                temp["typeId"] = item.ItemID;
                temp["onlyId"] = item.onlyId;
                temp["imageUrl"] = item.iconUrl;
                urls.Add(temp);
                item._type = DataInterType.GameDetails;
            }
        }
        refreshUI();
        yield return new WaitForSeconds(0.01f);
        _appStroeUnity.callResourceImage(urls.ToJson());
    }

    /// <summary>
    /// Accepted only while the home view is current; clears the grid before refilling.
    /// </summary>
    public void noticeGameListMark(string tempCodejson)
    {
        if (_curContorller != _homeCtr.GetCurCtr())
        {
            return;
        }
        JsonData arrs = CodeJson(tempCodejson);
        if (arrs == null)
        {
            return;
        }

        Debug.Log("noticeGameListMark json : " + arrs);
        ClearItemList();
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(noticeGameListMark_IE(arrs));
    }

    #endregion

    /// <summary>
    /// Starts the 5-step countdown on _openGamePanel; when it ends, OpenGmTimerOver opens the app
    /// store. ClickCanel deletes the timer and so stops it.
    /// </summary>
    public void startToAppStoreTimer()
    {
        curTime = tms;
        MTimerManager.Instance.CreateTimer(TimerID.TIMER_ID_OPEN_GAME_PANEL, tms, 1f, OpenGmTimer, OpenGmTimerOver);
    }
    /// <summary>
    /// tms is the countdown length and curTime the number shown, reset to tms on each start.
    /// </summary>
    private int tms = 5;
    private int curTime;
    /// <summary>
    /// Per tick: decrements and clamps at 0, then shows language string 1 followed by the seconds
    /// and "S". Nothing is shown if the label object is missing.
    /// </summary>
    public void OpenGmTimer(float tm)
    {
        Debug.Log("OpenGmTimer : " + curTime);
        if (_openGamePanel == null)
        {
            return;
        }
        if (_tota != null)
        {
            curTime = curTime - 1;
            if (curTime < 0)
            {
                curTime = 0;
            }
            _openGamePanel.SetActive(true);
            _tota.GetComponent<Text>().text = LanguageConfig.Instance.GetLanagueStringByIndex(1) + curTime + "S";
        }
        else
        {
            Debug.Log("_tota == null");
        }
    }

    /// <summary>
    /// Removes the timer and hides the panel before asking the native side to open the app store.
    /// </summary>
    public void OpenGmTimerOver(float tm)
    {
        MTimerManager.Instance.DelTimer(TimerID.TIMER_ID_OPEN_GAME_PANEL);
        if (_openGamePanel != null)
        {
            _openGamePanel.SetActive(false);
        }
        else
        {
            Debug.Log("OpenGamePanel = null");
        }
        Debug.Log("申请安装游戏=====================");
        _appStroeUnity.startToAppStore();
    }
    #endregion
    #endregion
    #region TipsUI
    private void ShowTipsIfNeed()
    {
        // Shows the low-frame-rate tip once per session, only below 45 FPS; TimeOver clears the
        // shown flag on quit.
        if(_tipsText != null && DataInterchange.Instance.deviceFPS < 45 && !DataInterchange.Instance.showedDeviceFPSTips)
        {
            DataInterchange.Instance.showedDeviceFPSTips = true;
            // A timer hides the tip again; HideTipsIfNeed checks the object, since the page may
            // have been rebuilt by then.
            _tipsText.SetActive(true);
            //5秒后自动消失
            MTimerManager.Instance.CreateTimer(TimerID.TIMER_ID_FPS_TOO_LOW, 1, 5f, HideTipsIfNeed, null);
        }
    }
    //隐藏提示信息
    private void HideTipsIfNeed(float times)
    {
        if (_tipsText != null)
        {
            _tipsText.SetActive(false);
        }
    }

    //mobile Internet
    private void ShowNoNetworkTipsIfNeed()
    {

        
        // Called from CodeJson for every reply with a nonzero code. Unlike the FPS tip there is no
        // shown-once flag, so repeated failures show the panel and start a hide timer each time.
        if (_warmingPanel != null)
        {
            _warmingPanel.SetActive(true);
            //5秒后自动消失
            MTimerManager.Instance.CreateTimer(TimerID.TIMER_ID_NO_NETWORK_TIPS, 1, 5f, HideNoNetworkTipsIfNeed, null);
        }
    }
    //隐藏WiFi信息
    private void HideNoNetworkTipsIfNeed(float times)
    {
        // Timer callback that hides the warning panel again; the null check covers a panel that no
        // longer exists.
        if (_warmingPanel != null)
        {
            _warmingPanel.SetActive(false);
        }
    }
    #endregion
}
