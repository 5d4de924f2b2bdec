/*
 * Drives the in-headset video player page. The constructor opens the VideoPlay frame window. Init
 * resolves every control from either the 3D or the 360 panel prefab, chosen by the current video
 * type: types above 2 are 3D and 0..2 are panoramic. SetMode ties together the type, the time
 * display, the mode highlight and the render setup, and it re-renders only when the video family
 * changes. LookCamera and LookCamera2 keep the floating controls facing or orbiting the viewer.
 * SetDistance scales the video plane from a -5..5 step value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VideoPlayPage : BasePage
{
    /// <summary>
    /// Looked up once in the constructor and used to open and close the VideoPlay frame window.
    /// </summary>
    protected UIModule uiModule;

    /// <summary>
    /// Mirrors the last argument passed to ShowAndHindUI.
    /// </summary>
    public bool uiIsShow = true;

    /// <summary>
    /// The current video; its _videoType picks the panel, the highlighted mode button and the
    /// render path.
    /// </summary>
    protected VideosData _data;
    /// <summary>
    /// Holds the PlaneLeft/PlaneRight children and the player component; SetDistance rescales it.
    /// </summary>
    private GameObject videoPlay;

    private GameObject planeLeft;
    private GameObject planeRight;

    /// <summary>
    /// Created on the first 3D Init, then only shown or hidden until ExitMovie closes it.
    /// </summary>
    public GameObject _video3DPlayPanel;
    public GameObject _video360PlayPanel;


    //手柄UI
    protected GameObject _playController;
    public GameObject _b_QuickBack;
    public GameObject _b_QuickForward;
    public GameObject _b_PauseAndPlay;
    public GameObject _b_VolumeInc;
    public GameObject _b_VolumeDec;
    public GameObject _b_LightInc;
    public GameObject _b_LightDec;
    public GameObject _slider_Progress;

    public GameObject _b_Back;
    public GameObject _b_Back360;

    public GameObject _b_3DNormal;
    public GameObject _b_3DLR;
    public GameObject _b_3DUD;
    public GameObject _b_PanoNormal;
    public GameObject _b_PanoLR;
    public GameObject _b_PanoUD;

    public GameObject leftCamera;
    /// <summary>
    /// Keys 0..5 equal the numeric _videoType values: 0-2 are panorama LR/UD/Normal and 3-5 are 3D
    /// LR/UD/Normal. It is rebuilt on each Init.
    /// </summary>
    private Dictionary<int, GameObject> ModeButton = new Dictionary<int, GameObject>();
    public GameObject _mask;
    public GameObject _mask1;
    public GameObject _mask2;
    /// <summary>
    /// Found only in the 3D panel and set to null for 360.
    /// </summary>
    public GameObject _b_Play;
    public GameObject _t_Time;
    public GameObject sliderPic;
    public GameObject sliderVolumePic;
    public GameObject sliderLightPic;
    public GameObject _t_Name;

    public GameObject _b_VideoScene;
    public GameObject _b_NoScene;
    public GameObject _b_FarScene;
    public GameObject _b_NearScene;

    protected GameObject sceneObj;
    public GameObject sliderScenePic;

    /// <summary>
    /// Assigned only in the 3D branch of Init; SetDistance reads and writes it.
    /// </summary>
    public Slider _SceneRate;
    protected Vector3 videoPlayPosition;
    protected Text _t_CurTime;
    protected Text _t_totalTime;
    protected GameObject Volumes;
    protected GameObject Lights;
    protected Slider _movieRate;
    protected Slider _volumeRate;
    protected Slider _lightRate;
    protected GameObject rightCamera;

    /// <summary>
    /// True when the last ChangeData kept the same family (both 3D or both panoramic); SetMode then
    /// skips SetRender. It starts false, so the first SetMode renders.
    /// </summary>
    public bool isSame;

    /// <summary>
    /// Local positions captured from a freshly opened 360 panel; LookCamera uses their y parts as
    /// height offsets.
    /// </summary>
    private Vector3 playerControllerStartPosition;
    private Vector3 maskStartPosition;
    private Vector3 mask1StartPosition;
    private Vector3 mask2StartPosition;
    private Vector3 backStartPosition;
    private Vector3 videoNameStartPosition;

    /// <summary>
    /// Counts Init calls; only the first one disables the quick-back button.
    /// </summary>
    private int initNum;
    /// <summary>
    /// Filled by EnterMovie and VideoSceneClick from the Startup object; it supplies the video
    /// skybox materials to SetRender.
    /// </summary>
    temMat mats;
    #region//MainMethod---------
    
    /// <summary>
    /// Opens the frame window at once and stores its local position. The module lookup result is
    /// dereferenced directly, so UIModule has to be registered with ClientDaemon first.
    /// </summary>
    public VideoPlayPage(VideosData data)
    {
        _data = data;
        uiModule = SingletonMonoBehaviour<ClientDaemon>.Instance.FindModule("UIModule") as UIModule;
        videoPlay = uiModule.OpenFrameWnd(UIModule.VideoPlay);
        videoPlayPosition = videoPlay.transform.localPosition;
    }

    /// <summary>
    /// Compares the old and new types before replacing _data. For example, 1 to 4 makes isSame
    /// false and 3 to 5 makes it true.
    /// </summary>
    public void ChangeData(VideosData data)
    {
        SetSameValue((int)_data._videoType, (int)data._videoType);
        _data = data;
    }

    public void Reflash()
    {
    }

    /// <summary>
    /// Must run after _data changes and before any method that touches controls, since every
    /// reference is looked up again here.
    /// </summary>
    public void Init()
    {
        initNum++;
        if(is3DVideo())
        {
            Debug.Log("3D------------------");

            if (_video3DPlayPanel == null)
            {
                // The first time, the prefab is instantiated; later calls reshow it. The other
                // panel is then hidden so only one is visible.
                _video3DPlayPanel = LanguageConfig.Instance.OpenPrefabByName(UIModule.Video3DPrefab);
            }
            else
            {
                LanguageConfig.Instance.ShowPrefabByName(UIModule.Video3DPrefab);
            }
            if(_video360PlayPanel!=null)
            {
                LanguageConfig.Instance.HidePrefabByName(UIModule.Video360Prefab);
            }
     

            _playController = ToolCompents.FindChild(_video3DPlayPanel, "PlayController");

            _mask = ToolCompents.FindChild(_video3DPlayPanel, "Mask");
          
            _mask1 = ToolCompents.FindChild(_video3DPlayPanel,"Mask1");
            _b_Play = ToolCompents.FindChild(_video3DPlayPanel, "B_Play");
            // The 3D panel has no Mask2 or Back360. Clearing them stops LookCamera's null checks
            // from moving leftovers of the 360 panel.
            _mask2 = null;
            _b_Back360 = null;

            _t_Name = ToolCompents.FindChild(_video3DPlayPanel, "T_Name");

            _b_VideoScene = ToolCompents.FindChild(_playController, "B_VideoScene");
            // Plain assignment replaces any earlier handler, so repeated Init calls do not stack
            // click listeners.
            EventTriggerListener.Get(_b_VideoScene).onClick = VideoSceneClick;

            _b_NoScene = ToolCompents.FindChild(_playController, "B_NoScene");
            EventTriggerListener.Get(_b_NoScene).onClick = NoSceneClick;

            sceneObj = ToolCompents.FindChild(_playController, "Slider_Scene");
            GameObject FarNearScene = ToolCompents.FindChild(sceneObj, "Scenes");
            _b_FarScene = ToolCompents.FindChild(FarNearScene, "B_FarScene");
            _b_NearScene = ToolCompents.FindChild(FarNearScene, "B_NearScene");
            sliderScenePic = ToolCompents.FindChild(sceneObj, "ScenePic");
      
            // The distance slider's Slider component.
            _SceneRate = sceneObj.GetComponent<Slider>();

            Debug.Log("LOAD SET TRUE");

        }
        else
        {
            Debug.Log("全景-------------");
            bool isNewPanel = _video360PlayPanel == null;
            if (_video360PlayPanel      == null)
            {
                _video360PlayPanel = LanguageConfig.Instance.OpenPrefabByName(UIModule.Video360Prefab);
            }
            else
            {
                LanguageConfig.Instance.ShowPrefabByName(UIModule.Video360Prefab);
            }
            if (_video3DPlayPanel != null)
            {
                LanguageConfig.Instance.HidePrefabByName(UIModule.Video3DPrefab);
            }
          
            _playController = ToolCompents.FindChild(_video360PlayPanel, "PlayController");

            _mask = ToolCompents.FindChild(_video360PlayPanel,"Mask");
       
            _mask1 = ToolCompents.FindChild(_video360PlayPanel, "Mask1");
            _mask2 = ToolCompents.FindChild(_video360PlayPanel, "Mask2");
            // The 360 panel has no central play button, and PlayAndPause checks is3DVideo before
            // touching it.
            _b_Play = null;

            _t_Name = ToolCompents.FindChild(_video360PlayPanel, "T_Name");

            _b_Back360 = ToolCompents.FindChild(_video360PlayPanel, "B_Back360");

            // Start heights are captured only when the 360 panel was just opened, before
            // LookCamera moves its children, so later placement uses the prefab's own offsets; a
            // reused panel keeps the heights captured then.
            if (isNewPanel)
            {
                InitPlayerControllerStartPosition();
            }
        }

        // These names are looked up under whichever controller was chosen above, and several
        // results are dereferenced at once, so both panels need these children.
        _b_QuickBack = ToolCompents.FindChild(_playController, "B_QuickBack");
        _b_QuickForward = ToolCompents.FindChild(_playController, "B_QuickForward");
        _b_PauseAndPlay = ToolCompents.FindChild(_playController, "B_PauseAndPlay");
        _t_CurTime = ToolCompents.FindChild(_playController, "T_CurTime").GetComponent<Text>();
        _t_totalTime = ToolCompents.FindChild(_playController, "T_TotalTime").GetComponent<Text>();

        _b_Back = ToolCompents.FindChild(_playController, "B_Back");

        Volumes = ToolCompents.FindChild(_playController, "Volumes");
        Lights = ToolCompents.FindChild(_playController, "Lights");

        _b_VolumeInc = ToolCompents.FindChild(Volumes, "B_VolumeInc");
        _b_VolumeDec = ToolCompents.FindChild(Volumes, "B_VolumeDec");
        _b_LightInc = ToolCompents.FindChild(Lights, "B_LightInc");
        _b_LightDec = ToolCompents.FindChild(Lights, "B_LightDec");

        _volumeRate = ToolCompents.FindChild(_playController, "Slider_Volume").GetComponent<Slider>();
        sliderVolumePic = ToolCompents.FindChild(_volumeRate.gameObject, "VolumePic");
      
        _lightRate = ToolCompents.FindChild(_playController, "Slider_Light").GetComponent<Slider>();
        sliderLightPic = ToolCompents.FindChild(_lightRate.gameObject, "LightPic");

        _slider_Progress = ToolCompents.FindChild(_playController, "Slider_Progress");
        _movieRate = _slider_Progress.GetComponent<Slider>();

        _t_Time = ToolCompents.FindChild(_slider_Progress, "T_Time");

        _b_3DNormal = ToolCompents.FindChild(_playController, "B_3DNormal");
        _b_3DLR = ToolCompents.FindChild(_playController, "B_3DLR");
        _b_3DUD = ToolCompents.FindChild(_playController, "B_3DUD");
        _b_PanoNormal = ToolCompents.FindChild(_playController, "B_PanoNormal");
        _b_PanoLR = ToolCompents.FindChild(_playController, "B_PanoLR");
        _b_PanoUD = ToolCompents.FindChild(_playController, "B_PanoUD");
        sliderPic = ToolCompents.FindChild(_slider_Progress, "SliderPic");

        // Later Inits leave the quick-back state to SetBackActive callers.
        if(initNum==1)
        {
            SetBackActive(false);
        }     
        // Keys follow _videoType's numeric values so ModeEffect can highlight by index.
        ModeButton.Clear();
        ModeButton.Add(0,_b_PanoLR);
        ModeButton.Add(1,_b_PanoUD);
        ModeButton.Add(2,_b_PanoNormal);
        ModeButton.Add(3, _b_3DLR);
        ModeButton.Add(4, _b_3DUD);
        ModeButton.Add(5, _b_3DNormal);

        Debug.Log("EndInit");
    }

    /// <summary>
    /// Returns the progress fraction: cur 30000 with total 120000 gives 0.25. The zero test runs on
    /// totalTime truncated to int, and when it hits, the progress is 0.
    /// </summary>
    public float SetTime(long curTime, long totalTime)
    {
        _t_totalTime.text = TextTimeUtil.TransTime(totalTime);
        _t_CurTime.text = TextTimeUtil.TransTime(curTime);
        _movieRate.value = (int)totalTime == 0 ? 0 : (float)curTime / totalTime;
        return _movieRate.value;
    }

    /// <summary>
    /// The order matters. Init rebuilds the references that SetTime and ModeEffect use, and
    /// SetRender runs only when the family changed since the last ChangeData.
    /// </summary>
    public void SetMode(long curTime, long totalTime)
    {
        DataInterchange.Instance.type = _data._videoType;
        Init();
        SetTime(curTime, totalTime);
        ModeEffect();
        if (isSame)
            return;
        SetRender();
      
    }

    /// <summary>
    /// Hides or shows the controller and the title together and records the state.
    /// </summary>
    public void ShowAndHindUI(bool isShow)
    {
        _playController.SetActive(isShow);
        ShowAndHindName(isShow);
        uiIsShow = isShow;
    }

    #endregion


    #region //Environment-------------
    /// <summary>
    /// Walks keys 0..Count-1 and turns on each button's "hight" child only for the current type.
    /// For example, type 4 lights only B_3DUD.
    /// </summary>
    public void ModeEffect()
    {
        int mode= (int)_data._videoType;
        GameObject button=null;
        for (int i=0;i<ModeButton.Keys.Count;i++)
        {
          
            bool found=ModeButton.TryGetValue(i, out button);
            if(found)
            {
                if(i==mode)
                {
                    button.transform.FindChild("hight").gameObject.SetActive(true);
                }
                else
                {
                    button.transform.FindChild("hight").gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Only hides the panels; ExitMovie is the path that closes them.
    /// </summary>
    public void Close()
    {
        if(_video360PlayPanel!=null)
        {
          LanguageConfig.Instance.HidePrefabByName(UIModule.Video360Prefab);

        }
        if (_video3DPlayPanel != null)
            {
          LanguageConfig.Instance.HidePrefabByName(UIModule.Video3DPrefab);

        }
    }

    /// <summary>
    /// While playing, the Pause icon shows. The large play overlay exists only in 3D and is shown
    /// only while paused.
    /// </summary>
    public void PlayAndPause(bool isPlay)
    {
        if (isPlay)
        {
            if (is3DVideo())
            {
                _b_Play.SetActive(false);
            }
          
            _b_PauseAndPlay.transform.FindChild("PlayItem").gameObject.SetActive(false);
            _b_PauseAndPlay.transform.FindChild("PauseItem").gameObject.SetActive(true);
        }
        else
        {
            if (is3DVideo())
            {
                _b_Play.SetActive(true);
            }
            _b_PauseAndPlay.transform.FindChild("PlayItem").gameObject.SetActive(true);
            _b_PauseAndPlay.transform.FindChild("PauseItem").gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// Toggles only the Button component, so the quick-back object stays visible but stops
    /// reacting.
    /// </summary>
    public void SetBackActive(bool active)
    {
        _b_QuickBack.GetComponent<Button>().enabled = active;
    }
    #endregion
    /// <summary>
    /// The int goes straight to the Slider, whose setter keeps the value within the slider's min
    /// and max.
    /// </summary>
    public void SetVolume(int value)
    {
        _volumeRate.value = value;
    }

    public void SetLight(int value)
    {
        _lightRate.value = value;
    }

    /// <summary>
    /// Hands the plane's player back through ref and fills leftCamera, rightCamera and mats for
    /// later SetRender calls.
    /// </summary>
    public void EnterMovie(ref TorbenixVideoPlayerPlane player)
    {
        leftCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/LeftCamera").gameObject;
        rightCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/RightCamera").gameObject;
        // EnterMovie must run before SetRender, which uses leftCamera, rightCamera and mats.
        mats = GameObject.Find("Startup").GetComponent<temMat>();
        player = videoPlay.GetComponent<TorbenixVideoPlayerPlane>();
    }

    /// <summary>
    /// Looks the left camera up again each time rather than relying on EnterMovie.
    /// </summary>
    public void HidePoint()
    {
        leftCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/LeftCamera").gameObject;
        leftCamera.GetComponentInChildren<HeadAimControler>().HideAlpha();
    }

    public void ShowPoint()
    {
        leftCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/LeftCamera").gameObject;
        leftCamera.GetComponentInChildren<HeadAimControler>().ShowAlpha();
    }

    /// <summary>
    /// Looks up the cameras and materials itself, puts back the home skyboxes, closes whichever
    /// panels were created, then closes the frame window.
    /// </summary>
    public void ExitMovie()
    {
        leftCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/LeftCamera").gameObject;
        rightCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/RightCamera").gameObject;
        temMat mats = GameObject.Find("Startup").GetComponent<temMat>();
        AppstoreVRManager.Instance.ChangeTorbenixByPageState(GameStateEnum.HomePage);

        leftCamera.GetComponent<Skybox>().material = mats.familySkyLeft;
        rightCamera.GetComponent<Skybox>().material = mats.familySkyRight;
         if(_video360PlayPanel!=null)
           {
          LanguageConfig.Instance.ClosePrefabByName(UIModule.Video360Prefab);

        }
        if (_video3DPlayPanel != null)
        {
            LanguageConfig.Instance.ClosePrefabByName(UIModule.Video3DPrefab);

        }
        uiModule.CloseFrameWnd(UIModule.VideoPlay);
}
    #region//PlayDeal
    /// <summary>
    /// Uses leftCamera, so EnterMovie or a scene click must have set it. Each element is first
    /// turned to face away from the camera. Then, only for a head click on a panoramic video, it is
    /// moved in front of the viewer.
    /// </summary>
    public void LookCamera(bool isFromHeadClick)
    {
        _playController.transform.forward = GetDir(_playController);
        _mask1.transform.forward = GetDir(_mask1);
        if (_mask2 != null)
        {
            _mask2.transform.forward = GetDir(_mask2);
        }
        if (_b_Back360 != null)
        {
            _b_Back360.transform.forward = GetDir(_b_Back360);
        }
        _mask.transform.forward = GetDir(_mask);
        _t_Name.transform.forward= GetDir(_t_Name);
      
        if (isFromHeadClick&&!is3DVideo())
            {

            if (_playController != null)
            {
                // Example: a camera at (0,1.6,0) facing +z with a start y of 2 places the
                // controller at (0,3.6,30).
                _playController.transform.position = leftCamera.transform.position + leftCamera.transform.forward * distance + Vector3.up * playerControllerStartPosition.y;
                // Keeps only the y and w parts of the camera rotation and zeroes x and z, so the
                // result describes a turn about the vertical axis alone.
                _playController.transform.rotation = new Quaternion(0, leftCamera.transform.rotation.y, 0, leftCamera.transform.rotation.w);
                _playController.SetActive(true);
            }

            if (_mask1 != null)
            {
                _mask1.transform.position = leftCamera.transform.position + leftCamera.transform.forward * distance + Vector3.up * mask1StartPosition.y;
                _mask1.transform.rotation = new Quaternion(0, leftCamera.transform.rotation.y, 0, leftCamera.transform.rotation.w);
            }
            if (_mask2 != null)
            {
                _mask2.transform.position = leftCamera.transform.position + leftCamera.transform.forward * distance + Vector3.up * mask2StartPosition.y;
                _mask2.transform.rotation = new Quaternion(0, leftCamera.transform.rotation.y, 0, leftCamera.transform.rotation.w);
            }
            if (_mask != null)
            {
                _mask.transform.position = leftCamera.transform.position + leftCamera.transform.forward * distance + Vector3.up * maskStartPosition.y;
                _mask.transform.rotation = new Quaternion(0, leftCamera.transform.rotation.y, 0, leftCamera.transform.rotation.w);
            }
            if (_t_Name != null)
            {
                _t_Name.transform.position = leftCamera.transform.position + leftCamera.transform.forward * distance + Vector3.up * videoNameStartPosition.y;
                _t_Name.transform.rotation = new Quaternion(0, leftCamera.transform.rotation.y, 0, leftCamera.transform.rotation.w);

            }
        }
    }




    /// <summary>
    /// Orbits the controls around the camera about world up by the turn between the controller's
    /// direction and the camera's heading.
    /// </summary>
    public void LookCamera2()
    {
        if (_playController == null)
        {
            return;
        }
        // Crossing both vectors with the camera's up drops their up components, so only headings
        // are compared. A controller straight ahead gives opposite vectors and a zero cross
        // product, so the angle is 0 and nothing moves.
        Vector3 directionStart = Vector3.Cross(leftCamera.transform.up, leftCamera.transform.position - _playController.transform.position);
        Vector3 directionEnd = Vector3.Cross(leftCamera.transform.up, leftCamera.transform.forward);

        // Asin of the cross product's length gives the size of the turn, limited to 0..90 degrees;
        // past 90 degrees it under-reports. The cross product's side of the up vector gives its
        // sign, so the elements orbit toward the side the viewer turned to.
        float angle = Mathf.Asin(Vector3.Distance(Vector3.zero, Vector3.Cross(directionStart.normalized, directionEnd.normalized))) * Mathf.Rad2Deg * Mathf.Sign(Vector3.Dot(Vector3.Cross(directionEnd, directionStart), leftCamera.transform.up));

        _playController.transform.RotateAround(leftCamera.transform.position, Vector3.up, angle);

        if (_mask1 != null)
        {
            _mask1.transform.RotateAround(leftCamera.transform.position, Vector3.up, angle);
        }
        if (_mask2 != null)
        {
            _mask2.transform.RotateAround(leftCamera.transform.position, Vector3.up, angle);
        }
        // Unity's bool conversion here is also false for destroyed objects, not just null ones.
        if (_mask)
        {
            _mask.transform.RotateAround(leftCamera.transform.position, Vector3.up, angle);
        }
        if (_t_Name)
        {
            _t_Name.transform.RotateAround(leftCamera.transform.position, Vector3.up, angle);
        }

    }
    /// <summary>
    /// Rewrites the title from _data each time, so a name change shows on the next call.
    /// </summary>
    public void ShowAndHindName(bool  isShow)
    {
        if (_t_Name != null)
        {
            _t_Name.SetActive(isShow);
            _t_Name.GetComponent<Text>().text = _data.videoName;
        }
    }
    /// <summary>
    /// Writes the title without a null check, so it needs an Init that found T_Name.
    /// </summary>
    public void InitName()
    {
        _t_Name.GetComponent<Text>().text = _data.videoName;
       
    }
    #endregion
    
    #region//PlayType
    /// <summary>
    /// Re-finds both planes each call. 3D enables their renderers and colliders and sets the video
    /// skybox. A panorama disables them and removes the skybox.
    /// </summary>
    private void SetRender()
    {
        Debug.Log("JR : ISSAME " + isSame+"IS3D :"+ is3DVideo());
            planeLeft = videoPlay.transform.FindChild("PlaneLeft").gameObject;
            planeRight = videoPlay.transform.FindChild("PlaneRight").gameObject;
            if (is3DVideo())
            {
                planeLeft.GetComponent<Renderer>().enabled = true;
                planeRight.GetComponent<Renderer>().enabled = true;
                planeLeft.GetComponent<Collider>().enabled = true;
                planeRight.GetComponent<Collider>().enabled = true;
                AppstoreVRManager.Instance.ChangeTorbenixByPageState(GameStateEnum.VideoPlayPage);
                
                leftCamera.GetComponent<Skybox>().material=mats.videoSkyLeft;
                rightCamera.GetComponent<Skybox>().material = mats.videoSkyRight;
            }
            else
            {
                planeLeft.GetComponent<Renderer>().enabled = false;
                planeRight.GetComponent<Renderer>().enabled = false;
                planeLeft.GetComponent<Collider>().enabled = false;
                planeRight.GetComponent<Collider>().enabled = false;
                AppstoreVRManager.Instance.ChangeTorbenixByPageState(GameStateEnum.Video360PlayPage);
                leftCamera.GetComponent<Skybox>().material = null;
                rightCamera.GetComponent<Skybox>().material = null;
            }
      
    }
    #endregion
    

    #region //Util-------------
   

    /// <summary>
    /// The unit vector from the camera toward obj. For a camera at the origin and obj at (0,0,30)
    /// it gives (0,0,1), so setting forward to it points the element away from the viewer.
    /// </summary>
    private Vector3 GetDir(GameObject obj)
    {
        return ((leftCamera.transform.position - obj.transform.position).normalized) * -1;
    }

    /// <summary>
    /// Stores parent-relative local positions, read before LookCamera moves anything.
    /// </summary>
    private void InitPlayerControllerStartPosition()
    {
        if (_playController != null)
        {
            playerControllerStartPosition = _playController.transform.localPosition;
        }
        if (_b_Back != null)
        {
            backStartPosition = _b_Back.transform.localPosition;
        }
        if (_mask != null)
        {
            maskStartPosition = _mask.transform.localPosition;
        }
        if (_mask1 != null)
        {
            mask1StartPosition = _mask1.transform.localPosition;
        }
        if (_mask2 != null)
        {
            mask2StartPosition = _mask2.transform.localPosition;
        }
        if (_t_Name != null)
        {
            videoNameStartPosition = _t_Name.transform.localPosition;
        }

    }

    /// <summary>
    /// The threshold of 2 matches ModeButton, where keys 3..5 are the 3D modes.
    /// </summary>
    public bool is3DVideo()
    {
        return (int)_data._videoType > 2;
    }
    /// <summary>
    /// Returns true only when both types fall on the same side of 2. For example, 2 and 3 give
    /// false.
    /// </summary>
    public void SetSameValue(int previous, int next)
    {
        if (previous > 2 && next > 2)
        {
            isSame =true;
        }
        else if (previous <= 2 && next <= 2)
        {
            isSame=true;
        }
        else
        {
            isSame = false;
        }
    }

    #endregion

    #region //ScreenDis-------

    /// <summary>
    /// How far along the camera's forward LookCamera places the elements.
    /// </summary>
    private float distance = 30;

    /// <summary>
    /// Removes both skyboxes, highlights the no-scene button and shows the distance slider.
    /// </summary>
    public  void NoSceneClick(GameObject obj)
    {
        leftCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/LeftCamera").gameObject;
        rightCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/RightCamera").gameObject;
        leftCamera.GetComponent<Skybox>().material = null;
        rightCamera.GetComponent<Skybox>().material = null;
        _b_NoScene.transform.Find("highlight").gameObject.SetActive(true);
        _b_VideoScene.transform.Find("highlight").gameObject.SetActive(false);
        sceneObj.SetActive(true);
    }
    /// <summary>
    /// Restores the video skybox, resets the distance to 0 (scale 1) and hides the distance slider.
    /// </summary>
    public  void VideoSceneClick(GameObject obj)
    {
        leftCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/LeftCamera").gameObject;
        rightCamera = AppstoreVRManager.Instance.GetCurManager().transform.FindChild("Head/TorbenixCamera/RightCamera").gameObject;

        mats = GameObject.Find("Startup").GetComponent<temMat>();
        leftCamera.GetComponent<Skybox>().material = mats.videoSkyLeft;
        rightCamera.GetComponent<Skybox>().material =mats.videoSkyRight;
        _b_NoScene.transform.Find("highlight").gameObject.SetActive(false);
        _b_VideoScene.transform.Find("highlight").gameObject.SetActive(true);
        SetDistance(0);
        sceneObj.SetActive(false);


    }

    /// <summary>
    /// The shrink is value divided by the 10-step span. For example, 3 gives scale (0.7,0.7,1) and
    /// -5 gives (1.5,1.5,1). Depth is fixed at 1.
    /// </summary>
    public void SetDistance(int value)
    {
        float shrink = (float)value / (FarSceneSlider - NearSceneSlider);
        _SceneRate.value = value;
        Vector3 scale = Vector3.one * (1-shrink);
        scale.z = 1;
        videoPlay.transform.localScale = scale;

    }

    /// <summary>
    /// Steps one unit toward 5 and stays at 5 once there.
    /// </summary>
    public void FarClick()
    {
        int curNum = Mathf.Clamp((int)_SceneRate.value + 1, NearSceneSlider, FarSceneSlider);
        SetDistance(curNum);
    }

    /// <summary>
    /// Steps one unit toward -5 and stays at -5 once there.
    /// </summary>
    public void NearClick()
    {
        int curNum = Mathf.Clamp((int)_SceneRate.value - 1, NearSceneSlider, FarSceneSlider);
        SetDistance(curNum);
        
    }
    /// <summary>
    /// These bounds also set SetDistance's divisor, so changing them changes the scale per step.
    /// </summary>
    private int FarSceneSlider = 5;
    private int NearSceneSlider = -5;

    #endregion
}
