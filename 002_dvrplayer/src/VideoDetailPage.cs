using UnityEngine;
using UnityEngine.UI;

public class VideoDetailPage : BasePage
{
    /// <summary>
    /// Set in Init from the ClientDaemon module lookup; the cast yields null if the module found is
    /// not a UIModule.
    /// </summary>
    protected UIModule uiModule;

    /// <summary>
    /// 页面数据
    /// </summary>
    protected VideosData _data;


    /// <summary>
    /// 影片详情面板
    /// </summary>
    protected GameObject videoDetailPanal;

    /// <summary>
    /// 推荐
    /// </summary>
    protected Transform recommend;
    /// <summary>
    /// 电影播放区域
    /// </summary>
    protected Transform movie;
    /// <summary>
    /// 电影详情区域
    /// </summary>
    protected Transform movieDetail;


    /// <summary>
    /// 电影名称
    /// </summary>
    protected Text nameText;
    /// <summary>
    /// 电影详细说明
    /// </summary>
    protected Text detailText;
    /// <summary>
    /// 电影评级
    /// </summary>
    protected GameObject level;
    protected Text levelText;
    /// <summary>
    /// 电影大小
    /// </summary>
    protected Text sizeText;

    /// <summary>
    /// 电影长度
    /// </summary>
    protected Text timesText;
    /// <summary>
    /// 电影关键词
    /// </summary>
    protected Text keywordText;
    /// <summary>
    /// 默认下载状态
    /// </summary>
    protected GameObject stateIcon;
    /// <summary>
    /// 默认下载质量
    /// </summary>
    protected Text qualityText;
    /// <summary>
    /// 默认下载进度
    /// </summary>
    protected Text progressText;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject backButton;
    /// <summary>
    /// 播放按钮
    /// </summary>
    public GameObject playButton;
    /// <summary>
    /// 默认下载状态切换按钮
    /// </summary>
    public GameObject stateChangeButton;
    /// <summary>
    /// 多集区域
    /// </summary>
    protected GameObject serails;
    /// <summary>
    /// 左眼观察位摄像机
    /// </summary>
    protected GameObject leftCamera;
    /// <summary>
    /// 右眼观察位摄像机
    /// </summary>
    protected GameObject rightCamera;

    /// <summary>
    /// 下载状态对应的图标
    /// </summary>
    private Sprite downloadItem;
    /// <summary>
    /// 暂停状态对应的图标
    /// </summary>
    private Sprite pauseItem;
    /// <summary>
    /// 下载完成状态对应的图标
    /// </summary>
    private Sprite downloadedItem;




    /// <summary>
    /// Only stores the data; Init must run before Reflash, UpdateMode, UpdateProgress, EnterMovie
    /// or ExitMovie, since they use the objects Init looks up.
    /// </summary>
    public VideoDetailPage(VideosData data)
    {
        _data = data;
    }

    /// <summary>
    /// 初始化模块
    /// </summary>
    public void Init()
    {
        //获取UI模块
        uiModule = SingletonMonoBehaviour<ClientDaemon>.Instance.FindModule("UIModule") as UIModule;

        //打开页面
        videoDetailPanal = uiModule.OpenFrameWnd(UIModule.VideoDetail_Panel);
        //获取推荐页面
        recommend = videoDetailPanal.transform.FindChild("Recommend");
        //获取播放区域
        movie = videoDetailPanal.transform.FindChild("Movie");
        //获取详情区域
        movieDetail = videoDetailPanal.transform.FindChild("MovieDetail");
        //获取返回按钮
        backButton = movie.transform.FindChild("B_Back").gameObject;
        //获取进度文字
        progressText = movie.FindChild("T_Progress").GetComponent<Text>();
        //找到电影名称
        nameText = movie.FindChild("T_MovieName").GetComponent<Text>();
        //找到说明文字
        detailText = movieDetail.FindChild("T_Detail").GetComponent<Text>();
        //找到评级
        level = movieDetail.FindChild("level").gameObject;
        //找到时间
        timesText = movieDetail.FindChild("T_Times").GetComponent<Text>();
        //找到关键词
        keywordText = movieDetail.FindChild("T_Keywords").GetComponent<Text>();
        //找到品质
        qualityText = movieDetail.FindChild("T_Quality").GetComponent<Text>();
        //找到大小
        sizeText = movieDetail.FindChild("T_Size").GetComponent<Text>();
        //星级

        levelText = movieDetail.FindChild("T_Level").GetComponent<Text>();
        //找到状态切换按钮
        stateChangeButton = movie.FindChild("B_Process").gameObject;
        //找到状态正ICON
        stateIcon = stateChangeButton.transform.FindChild("Process_Item").gameObject;
        //找到播放按钮
        playButton = movie.transform.FindChild("ScreenShoot/B_Play").gameObject;
        //寻找 集数列表
        serails = movie.transform.FindChild("ScreenShoot/Serails").gameObject;

        //获取观察位摄像机
        leftCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/LeftCamera").gameObject;
        // Both eye cameras are looked up once here; if the current manager is replaced later,
        // these references still point at the old cameras.
        rightCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/RightCamera").gameObject;

        //更新样式
        Reflash();
    }
    /// <summary>
    /// 更新状态
    /// </summary>
    public void Reflash()
    {
        //更新 影片星级
        for (int i = 0; i < _data._level; i++)
        {
            // Stars are filled from child 0 up to _level; the level object must have at least 5
            // children, and _level above 5 throws on GetChild. Example: _level 3 gives children
            // 0-2 star_1 and 3-4 star_2.
            level.transform.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/video/star_1");
        }

        // Starts where the filled loop stopped, so every one of the 5 stars is set on each
        // refresh; a negative _level makes this loop index a negative child.
        for (int i = _data._level; i < 5; i++)
        {
            level.transform.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/video/star_2");
        }

        //更新 影片长度
        timesText.text = " 时长：" + _data._times + "";
        //更新 影片关键词
        keywordText.text = "关键词：" + _data._keyword + "";
        //更新 影片质量
        qualityText.text = "画质：" + _data._quality;
        //更新 影片大小
        sizeText.text = "大小：" + _data._size;
        //更新 影片描述
        detailText.text = _data._detail;
        //更新 影片名称
        nameText.text = _data._name;

        //更新 多集
        if (_data._serialNum > 1)
        {
            // Runs only for more than one episode; each call to Reflash parents one object per
            // episode, and nothing here removes earlier ones.
            for (int i = 0; i < _data._serialNum; i++)
            {
                GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("~~~~"));
                obj.transform.SetParent(serails.transform);
                EventTriggerListener.Get(obj).onClick = SerialClick;
            }
        }

    }
    /// <summary>
    /// 显示或者隐藏详情面板
    /// </summary>
    /// <param name="isPlay"></param>
    public void ShowAndHideDetail(bool isPlay)
    {
        //1、显示或者隐藏详情面板
        videoDetailPanal.SetActive(!isPlay);
    }
    /// <summary>
    /// 集数选择
    /// </summary>
    /// <param name="obj"></param>
    private void SerialClick(GameObject obj)
    {

    }
    /// <summary>
    /// 更新影片下载进度
    /// </summary>
    /// <param name="cur"></param>
    /// <param name="total"></param>
    public void UpdateProgress(float cur, float total)
    {
        // Percentage truncated toward zero: cur 37.9, total 100 shows 37. When total is 0 the
        // float division gives infinity or NaN, and the cast to int does not yield a meaningful
        // percentage.
        int progress = (int)(cur / total * 100);

        progressText.text = progress.ToString();
    }
    /// <summary>
    /// 更新状态切换按钮模式
    /// </summary>
    public void UpdateMode()
    {
        Sprite state=null;
        // Types other than these three leave state null, so the icon and progress text keep
        // whatever they showed before.
        switch (_data._type)
        {
            case VideoStateTypes.Downloading:
                state = downloadItem;
                //显示进度条
                progressText.gameObject.SetActive(true);
                break;
            case VideoStateTypes.Pause:
                state = pauseItem;
                //隐藏进度条
                progressText.gameObject.SetActive(false);
                break;
            case VideoStateTypes.Downloaded:
                state = downloadedItem;
                //隐藏进度条
                progressText.gameObject.SetActive(false);
                break;
        }

        if (state != null)
        {
            stateIcon.GetComponent<Image>().sprite = state;
        } 
    }
    /// <summary>
    /// 进入电影详情界面
    /// </summary>
    public void EnterMovie()
    {
        //1、显示或者隐藏详情面板
        movie.gameObject.SetActive(false);
        // The movie area is hidden before the whole panel is deactivated, so it stays hidden on
        // its own until ExitMovie reactivates it.
        ShowAndHideDetail(true);

        //更换视频状态下的天空盒
        temMat mat = videoDetailPanal.GetComponent<temMat>();
        // Left and right eyes get their own material; setting only one would show mismatched skies
        // in the two eyes.
        leftCamera.GetComponent<Skybox>().material = mat.videoSkyLeft;
        rightCamera.GetComponent<Skybox>().material = mat.videoSkyRight;
    }
    /// <summary>
    /// 退出电影播放界面
    /// </summary>
    public void ExitMovie()
    {
        //1、显示或者隐藏详情面板
        movie.gameObject.SetActive(true);
        ShowAndHideDetail(false);

        // The page state change comes before the skybox swap, so the home skyboxes set below are
        // applied after it.
        AppstoreVRManager.Instance.ChangeTorbenixByPageState(GameStateEnum.HomePage);
        
        //更换家庭状态下的天空盒
        temMat mat = videoDetailPanal.GetComponent<temMat>();
        // Requires a temMat component on the detail panel; without it GetComponent returns null
        // and this line throws.
        leftCamera.GetComponent<Skybox>().material = mat.familySkyLeft;
        rightCamera.GetComponent<Skybox>().material = mat.familySkyRight;
    }
}
