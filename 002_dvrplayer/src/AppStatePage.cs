/*
 * Drives the app detail screen as one state of the ClientDaemon state machine. OnEnter fetches the
 * state machine and UI module, opens the detail panel, fills it from the AppData given to the
 * constructor, then starts the screenshot size step. Taps on the progress button move the app
 * through ChangeState, which stores the new AppStateTypes value, swaps the state icon and turns
 * the download progress display on or off. While a download is flagged, Update polls progress each
 * frame and switches to Installed once it reaches the total. Screenshot clicks step
 * curScreenShootNum within bounds set from the screenshot count.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppStatePage : FSMState
{
    /// <summary>
    /// Set from the ClientDaemon singleton in each OnEnter, as uiModule is; both are null before
    /// the first OnEnter.
    /// </summary>
    private FSMStateMachine fsm;
    private UIModule uiModule;

    private AppData _data;

    private Sprite[] _screenShoots;
    private GameObject progress;
    private GameObject detail;
    private GameObject appIcon;
    private GameObject stateIcon;
    private GameObject nameText;
    private GameObject appSizeText;
    private GameObject downNumText;
    /// <summary>
    /// Progress pair shown in Update as whole numbers "cur/total"; isDownload gates that polling
    /// and is changed only by ChangeState.
    /// </summary>
    float curPro;
    float totalPro;
    bool isDownload;

    bool canChangeState;

    Text progressText;
    /// <summary>
    /// Index of the screenshot on view. The click handlers and ShowScreenShot keep it against size,
    /// the screenshot count from GetSize.
    /// </summary>
    private int curScreenShootNum;
    private int size;

    public AppStatePage(AppData appData)
        : base("AppState", (uint)GameStateEnum.AppState)
    {
        _data = appData;
    }

    public override void OnEnter(FSMTranslation translation)
    {
        fsm = SingletonMonoBehaviour<ClientDaemon>.Instance.stateMachine;

        uiModule = (SingletonMonoBehaviour<ClientDaemon>.Instance.FindModule("UIModule")) as UIModule;

        uiModule.OpenFrameWnd(UIModule.AppDetail_Panel);

        // Init runs before LoadData because LoadData and ChangeState write through the UI object
        // fields (detail, appIcon, stateIcon, progress and the text objects).
        Init();

        LoadData();

        RequestScreenShootSize();
    }

    public override void OnLeave(FSMTranslation translation)
    {

        uiModule.CloseFrameWnd(UIModule.AppDetail_Panel);

        fsm.changeState((uint)GameStateEnum.HomePage);
    }

    public override void Update(float deltaTime)
    {
        if (isDownload)
        {
            curPro = getCurPro();
            // Both values are truncated, not rounded, so 37.8 of 100 shows "37/100".
            progressText.text = ((int)curPro).ToString() + "/" + ((int)totalPro).ToString();

            // ChangeState(Installed) loads a sprite, which clears isDownload and hides progress,
            // so polling stops after this frame.
            if (curPro >= totalPro)
            {
                ChangeState(AppStateTypes.Installed);
            }
        }
    }

    void ProgressClick(GameObject obj)
    {
        // Installing and Installed ignore taps. A tap starts a download that is not there, pauses a
        // running one and resumes a paused one; any other state is re-applied.
        if (_data._type == AppStateTypes.Installing || _data._type == AppStateTypes.Installed)
            return;
        if (_data._type == AppStateTypes.UnDownLoad)
        {
            StartDownload();
            ChangeState(AppStateTypes.DownLoading);
        }
        else if (_data._type == AppStateTypes.DownLoading)
        {
            ChangeState(AppStateTypes.Pause);
        }
        else if (_data._type != AppStateTypes.Pause)
        {
            ChangeState(_data._type);
        }
        else
        {
            ChangeState(AppStateTypes.DownLoading);
        }
    }

    void BackClick(GameObject obj)
    {
        fsm.changeState((uint)GameStateEnum.HomePage);
    }

    void FrontScreenShootClick(GameObject obj)
    {
        // Steps down, then shows the screenshot at the new index.
        if (curScreenShootNum > 1)
        {
            curScreenShootNum--;
            ShowScreenShot(curScreenShootNum);
        }
    }

    void NextScreenShootClick(GameObject obj)
    {
        // Steps up, then shows the screenshot at the new index.
        if (curScreenShootNum < size)
        {
            curScreenShootNum++;
            ShowScreenShot(curScreenShootNum);
        }
    }

    void FrontAppClick()
    {
    }

    void NextAppClick()
    {
    }

    float getCurPro()
    {
        return 0;
    }

    void StartDownload()
    {
    }

    void StopDownload()
    {
    }

    void StartInstall()
    {
        ChangeState(AppStateTypes.Installing);
    }

    void EndInstall()
    {
        ChangeState(AppStateTypes.Installed);
    }

    /// <summary>
    /// Find Ui Component 
    /// </summary>
    void Init()
    {
    }
    /// <summary>
    /// 切换按钮
    /// </summary>
    /// <param name="type"></param>
    void ChangeState(AppStateTypes type)
    {

        // The type is stored before any UI change, so ProgressClick branches on it even when no
        // icon is set, as with None.
        _data._type = type;
        Sprite sp = null;
        switch (type)
        {
            case AppStateTypes.None:
                break;
            case AppStateTypes.UnDownLoad:
                sp = Resources.Load<Sprite>(UIModule.AppStateIcon + "_UnDownLoad");
                break;
            // DownLoading loads no sprite, so the block below is skipped and isDownload and the
            // progress bar stay on. A state that does load a sprite turns them off.
            case AppStateTypes.DownLoading:
                isDownload = true;
                progress.SetActive(true);
                break;
            case AppStateTypes.Pause:
                //停止下载
                StopDownload();
                sp = Resources.Load<Sprite>(UIModule.AppStateIcon + "_Pause");
                break;
            case AppStateTypes.UnInstall:
                sp = Resources.Load<Sprite>(UIModule.AppStateIcon + "_UnInstall");
                break;
            case AppStateTypes.Installing:
                sp = Resources.Load<Sprite>(UIModule.AppStateIcon + "_Installing");
                break;
            case AppStateTypes.Installed:

                sp = Resources.Load<Sprite>(UIModule.AppStateIcon + "_Installed");
                break;
            default:
                break;
        }
        // A null sprite leaves the icon, isDownload and progress untouched. This happens for None,
        // any unlisted value, DownLoading, or a resource Resources.Load cannot find.
        if (sp != null)
        {
            stateIcon.GetComponent<Image>().sprite = sp;
            isDownload = false;
            progress.SetActive(false);
        }
    }

    /// <summary>
    /// Load Data
    /// </summary>
    void LoadData()
    {

        ChangeState(_data._type);
        detail.GetComponent<Text>().text = _data._datail;
        appIcon.GetComponent<Image>().sprite = _data._sprite;
        nameText.GetComponent<Text>().text = _data._name;
        appSizeText.GetComponent<Text>().text = _data._appSize;
        downNumText.GetComponent<Text>().text = _data._downNum;
    }

    /// <summary>
    /// Request Json 
    /// </summary>
    void RequestScreenShootSize()
    {

    }

    /// <summary>
    /// then Show UI
    /// </summary>
    void IsRequestSizeReady()
    {

        size = GetSize();
        _screenShoots = new Sprite[size];
        // Dividing by 2f keeps the half and CeilToInt rounds it up: size 5 starts at 3, size 4 at
        // 2, size 0 at 0.
        curScreenShootNum = Mathf.CeilToInt(size / 2f);
    }

    int GetSize()
    {
        return 0;
    }

    /// <summary>
    /// Request Sprite
    /// </summary>
    void RequestScreenShootList()
    {

    }

    /// <summary>
    /// then show UI....
    /// </summary>
    void IsScreenShootReady()
    {

        string path = GetScreenShootURL();

        ShowScreenShot(0);
    }

    string GetScreenShootURL()
    {

        return null;
    }

    /// <summary>
    /// 显示大图
    /// </summary>
    /// <param name="index"></param>
    void ShowScreenShot(int index)
    {
        // With size 5, index 5 returns early and keeps curScreenShootNum as it was.
        if (index > size - 1)
            return;

        curScreenShootNum = index;
    }
}
