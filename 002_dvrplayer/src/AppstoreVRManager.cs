/*
 * Keeps one of two headset rigs as a child object and switches between them: the adapter rig runs
 * with gyro, and the TORBENIX rig is selected through `flag`. `FirstSelect`, `IsUsbConnected` and
 * debug keys only set `flag` and `needChangeSdk`. `Update` then calls `updateState`, which creates
 * the new rig, copies the skybox materials, replays `curState` through `ChangeTorbenixByPageState`
 * and destroys the old rig. `ChangeTorbenixByPageState` turns each rig's setting components on or
 * off per page and adds or removes Backdrop components for 360 video. While the TORBENIX rig
 * exists, its events pause, resume and page the client state machine, and `Update` reapplies the
 * yaw-zero rotation every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TORBENIX.Engine;

/// <summary>
/// Page states passed to `ChangeTorbenixByPageState`. `AppDetailState` and `VideoState` are
/// aliases, not new members: `AppDetailState` equals `HomePage` (2) and `VideoState` equals
/// `VideoPage` (4). Plain members continue counting from there, so `MainPage` is 3 and
/// `PanoVideoPage` is 5.
/// </summary>
public enum GameStateEnum
{
  UPDATING,
  LOADING,
  HomePage,
  AppDetailState = HomePage,
  MainPage,
  VideoPage,
  VideoState = VideoPage,
  PanoVideoPage,
	GamePage,
	GameDetailPage,
  InstalledGamePage,
  DownloadVideoPage,
  LocalVideoPage,
  AppState,
  GamePlayPage,
  VideoPlayPage,
  Video360PlayPage,
  CHOOSESERVER,
  CHOOSECHAR,
  MAINUI,
  ROOM,
  INSTANCE
};

/// <summary>
/// Singleton-style controller that swaps between a gyro "adapter" rig and a tethered TORBENIX rig, and
/// sets cameras and backdrops per page state.
/// </summary>
public class AppstoreVRManager : MonoBehaviour
{
  /// <summary>
  /// Fade length in seconds, passed to `LevelLoadFade` when the headset logic switch turns on.
  /// </summary>
  public const float FadeinTime = 0.8f;
  /// <summary>
  /// The two rigs are instances of the prefabs below, parented under this object; `updateState`
  /// destroys whichever one does not match `flag`.
  /// </summary>
  GameObject adapterManager;
  GameObject torbenixManager;
  /// <summary>
  /// Guard for `LogicSwitcherON`: true means resuming is allowed. It is set false after a resume
  /// and back to true by `LogicSwitcherOFF`, so repeated ON events resume and fade only once.
  /// </summary>
  bool switcher = true;
  private static AppstoreVRManager _instance = null;
  /// <summary>
  /// Searches the scene for an object named `AppstoreVRManager` on every access and creates the
  /// object and the component when either is missing, so callers always get the component on that
  /// named object.
  /// </summary>
  public static AppstoreVRManager Instance
  {
      get
      {
          GameObject controllerGo = GameObject.Find("AppstoreVRManager");
          if (controllerGo == null)
              controllerGo = new GameObject("AppstoreVRManager");
          AppstoreVRManager controller = controllerGo.GetComponent<AppstoreVRManager>();
          if (controller == null)
              controller = controllerGo.AddComponent<AppstoreVRManager>();
          return controller;
      }
  }

  /// <summary>
  /// Last page state passed to `ChangeTorbenixByPageState`; `updateState` replays it on the new rig
  /// after a swap.
  /// </summary>
  public GameStateEnum curState = GameStateEnum.HomePage;

  /// <summary>
  /// Android only: reads `UnityPlayer.currentActivity` through JNI. The class wrapper is disposed,
  /// but the returned activity object is left to the caller.
  /// </summary>
  public AndroidJavaObject GetActivity()
  {
      var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
      var activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
      playerClass.Dispose();
      return activity;
  }

  /// <summary>
  /// Rig selector read by `GetCurManager`, `ChangeTorbenixByPageState` and the distortion methods:
  /// true means the TORBENIX rig, false the adapter rig.
  /// </summary>
  public bool flag = false;

  /// <summary>
  /// Captures the current head yaw as the zero heading; Update reapplies it every frame while the
  /// TORBENIX rig exists.
  /// </summary>
  public static void SetQuaternion(){
      // Stores the negated current yaw: a head yaw of 30 degrees stores -30, and that angle is
      // kept until the next call.
      zeroy = -TorbenixManager.SDK.HeadPose.Orientation.eulerAngles.y;
      
      // World up expressed in the head's local frame, so the zero rotation turns about vertical
      // whatever the head's pitch or roll.
      var rotatedAxis = Quaternion.Inverse(TorbenixManager.SDK.HeadPose.Orientation) * new Vector3(0f, 1f, 0f);
      Quaternion rotateY = Quaternion.AngleAxis(zeroy, rotatedAxis);

      TorbenixManager.SDK.ZeroQuaternion = rotateY;
  }
  
  private void LogicSwitcherON()
  {
    if (switcher)
    {
      switcher = false;
      ContinueVideo();
      LevelLoadFade.FadeAndLoadLevel(null, null, FadeinTime);
    }
  }
  private void LogicSwitcherOFF()
  {
    switcher = true;
    PauseVideo();
  }

  /// <summary>
  /// Acts only when the client state machine's current state is a paused `VideoState`. `isPlay` is
  /// set before `ContinuePlay`, and the play-page UI and action bar are then hidden; any other
  /// state is ignored.
  /// </summary>
  private void ContinueVideo()
  {
    Debug.Log("AppstoreVRManager's ContinueVideo");
    FSMStateMachine stateMachine = ClientDaemon.Instance.stateMachine;
    FSMState state = stateMachine.getCurState();
    if (state is VideoState)
    {
      VideoState player = state as VideoState;
      if (!player.isPlay)
      {
        player.isPlay = true;
        player.ContinuePlay();
        player.ResetPlayPageUIIsShow(false);
        player.ShowVideoPlayerActionBar(false);
      }
    }
  }
  /// <summary>
  /// Counterpart of `ContinueVideo`: pauses only a playing `VideoState` and leaves the UI as it is.
  /// </summary>
  private void PauseVideo()
  {
    Debug.Log("AppstoreVRManager's PauseVideo");
    FSMStateMachine stateMachine = ClientDaemon.Instance.stateMachine;
    FSMState state = stateMachine.getCurState();
    if (state is VideoState)
    {
      VideoState player = state as VideoState;
      if (player.isPlay)
      {
        player.isPlay = false;
        player.PausePlay();
      }
    }
  }
  /// <summary>
  /// Touch-forward handler: calls `ClickFrontPage` on the main page and `QuickForward` during video
  /// playback, and only logs in other states. `PageBackward` mirrors it with `ClickNextPage` and
  /// `QuickBack`.
  /// </summary>
  private void PageForward()
  {
    FSMStateMachine stateMachine = ClientDaemon.Instance.stateMachine;
    FSMState state = stateMachine.getCurState();
    Debug.Log("PageForward has been called: " + state.Name);
    if (state is MainPageState)
    {
      MainPageState mainPage = state as MainPageState;
      mainPage.ClickFrontPage();
    }
    else if (state is VideoState)
    {
      VideoState player = state as VideoState;
      player.QuickForward();
    }
  }
  private void PageBackward()
  {
    FSMStateMachine stateMachine = ClientDaemon.Instance.stateMachine;
    FSMState state = stateMachine.getCurState();
    Debug.Log("PageBackward has been called: " + state.Name);
    if (state is MainPageState)
    {
      MainPageState mainPage = state as MainPageState;
      mainPage.ClickNextPage();
    }
    else if (state is VideoState)
    {
      VideoState player = state as VideoState;
      player.QuickBack();
    }
  }

  /// <summary>
  /// Returns the rig matching `flag`, which is null if that rig has not been created yet.
  /// `BackDrop` depends on it after `ChangeTorbenixByPageState` has created the rig.
  /// </summary>
  public GameObject GetCurManager(){
      if(flag){
          return torbenixManager;
      }else{
          return adapterManager;
      }
  }

  /// <summary>
  /// Creates the rig for the current `flag` if missing and records `state` in `curState`, then
  /// picks the setup. `HomePage`, its alias `AppDetailState` and every unlisted state get the home
  /// setup with no backdrop. `VideoPlayPage` gets the movie setup without backdrop, and
  /// `Video360PlayPage` the movie setup with left and right backdrops.
  /// </summary>
  public void ChangeTorbenixByPageState(GameStateEnum state){
    
      Debug.Log("ChangeTorbenixByPageState==================22222");
      LoadPrefabs();

      if(flag){
          if(torbenixManager == null){
          torbenixManager = Instantiate(torbenixPrefab);
          torbenixManager.transform.SetParent (gameObject.transform);
          // Headset events are hooked on this path as well as in `updateState`; each path
          // subscribes only when it creates the rig, so one rig instance gets one set of handlers.
          TorbenixManager.SDK.OnLogicSwitchFalse += LogicSwitcherOFF;
          TorbenixManager.SDK.OnLogicSwitchTrue += LogicSwitcherON;
          TorbenixManager.SDK.OnTouchMoveForward += PageForward;
          TorbenixManager.SDK.OnTouchMoveBackward += PageBackward;
          // The `HeadAim` controller is pointed at the rig that was just created.
          ToolCompents.GetComponent<HeadAimControler>("HeadAim").ChangeHead(torbenixManager);
        }
      }else{
          
        if(adapterManager == null){
            adapterManager = Instantiate(adapterPrefab);
            adapterManager.transform.SetParent (gameObject.transform);
              ToolCompents.GetComponent<HeadAimControler>("HeadAim").ChangeHead(adapterManager);
        }
      }
      
      curState = state;
      
      Debug.Log("TK: Change :  should Change :"+curState+"isTorbenix :"+ flag);
      if (state == GameStateEnum.HomePage) {
          
          if(flag){
              SetTorbenixManager(true,false);
          }else{
              SetApaterManager(true,false);
          }
          
      }else if(state == GameStateEnum.VideoPlayPage){
          if(flag){
              SetTorbenixManager(false,false);
          }else{
              SetApaterManager(false,false);
          }
      }else if(state == GameStateEnum.Video360PlayPage){
          if (flag){
              SetTorbenixManager(false,true);
          }else{
              SetApaterManager(false,true);
          }
      }else{
          Debug.Log("default===============");
          if(flag){
              SetTorbenixManager(true,false);
          }else{
              SetApaterManager(true,false);
          }
      }
      
  }
  
  [HideInInspector]
  public GameObject torbenixPrefab;
[HideInInspector]
    public GameObject adapterPrefab;
    /// <summary>
    /// Loads each prefab from Resources only while its field is null, so later calls reuse the
    /// cached asset; the resource paths come from `UIModule`.
    /// </summary>
    public void LoadPrefabs()
    {
        if (torbenixPrefab == null)
        {
            torbenixPrefab = Resources.Load<GameObject>(UIModule.TorbenixManager);
        }
        if (adapterPrefab == null)
        {
            adapterPrefab = Resources.Load<GameObject>(UIModule.AdapterManager);
        }
    }

  /// <summary>
  /// HomeFlag turns the movie settings off and the adapter settings on, and the reverse; torbenixManager
  /// must already exist.
  /// </summary>
  public void SetTorbenixManager(bool HomeFlag,bool Vido360Flag){
      TorbenixSetting torbenixSetting = torbenixManager.GetComponent<TorbenixSetting>();
          if(torbenixSetting != null){
          torbenixSetting.enabled = !HomeFlag;
      }
      TorbenixMovieSetting movieSetting =  torbenixManager.GetComponent<TorbenixMovieSetting>();
      if(movieSetting != null){
          movieSetting.enabled = !HomeFlag;
      }

      // AdapterVRSetting is added to the TORBENIX rig on first use, so the home-page setup also works
      // on the tethered headset.
      AdapterVRSetting adapterSetting = torbenixManager.GetComponent<AdapterVRSetting>();
      if(adapterSetting == null){
          adapterSetting = torbenixManager.AddComponent<AdapterVRSetting>();
      }
      adapterSetting.enabled = HomeFlag;
      
      // `Vido360Flag` affects only the backdrops, which go on the rig `GetCurManager` returns;
      // while `flag` is true that is this rig.
      BackDrop(Vido360Flag);
  } 

   /// <summary>
   /// Adapter counterpart of `SetTorbenixManager`: only `AdapterMovieSetting` is toggled (off on
   /// home pages, on elsewhere), and a missing component is skipped.
   /// </summary>
   public void SetApaterManager(bool HomeFlag ,bool Vido360Flag){
       
      AdapterMovieSetting movieSetting = adapterManager.GetComponent<AdapterMovieSetting>();
          if(movieSetting != null){
          movieSetting.enabled = !HomeFlag;
      }
      BackDrop(Vido360Flag);
   } 

   /// <summary>
   /// Adds left and right Backdrop components for 360 video, and removes them and their child
   /// Backdrop objects otherwise. It expects the path Head/TorbenixCamera/{Left,Right}Camera on the
   /// active rig.
   /// </summary>
   public void BackDrop(bool Vido360Flag){
      Debug.Log("TK : Is360"+Vido360Flag);
       GameObject mainLeftCamera = GetCurManager().transform.Find("Head").Find("TorbenixCamera").Find("LeftCamera").gameObject;
       GameObject mainRightCamera = GetCurManager().transform.Find("Head").Find("TorbenixCamera").Find("RightCamera").gameObject;
       
      // Components are added only when absent, so repeated 360 requests never stack Backdrop
      // components on a camera.
      if(Vido360Flag){
          if(mainLeftCamera.GetComponent<Backdrop>() == null)
          {
              Backdrop backdrop = mainLeftCamera.AddComponent<Backdrop>();
              backdrop.type = Backdrop.LayeroutType.Left;
          }

          if (mainRightCamera.GetComponent<Backdrop>() == null)
          {
              Backdrop backdrop = mainRightCamera.AddComponent<Backdrop>();
              backdrop.type = Backdrop.LayeroutType.Right;
          }
      }else{
          
          // Removal is keyed on the left camera's component, and the right camera is cleaned
          // inside the same branch. Child objects named `Backdrop` are destroyed at once, while
          // the components go through `Destroy` and remain until the end of the frame.
          if (mainLeftCamera.GetComponent<Backdrop>() != null)
          {
              Transform backGroundL = mainLeftCamera.transform.Find("Backdrop");
              if(backGroundL){
                  DestroyImmediate(backGroundL.gameObject);
              }
              Destroy(mainLeftCamera.GetComponent<Backdrop>());

              Transform backGroundR = mainRightCamera.transform.Find("Backdrop");
              if(backGroundR){
                  DestroyImmediate(backGroundR.gameObject);
              }
              Destroy(mainRightCamera.GetComponent<Backdrop>());
          }
      }
      
      
   }

  
  /// <summary>
  /// Calls the Android activity's `firstCheck` method once at startup through `AndroidCall`.
  /// </summary>
  void Start()
  {
    
    Debug.Log("start======11111=====================");
    AndroidCall.CallObjectMethod(GetActivity(), "firstCheck");
  }

  /// <summary>
  /// Yaw offset set by `SetQuaternion` and reused by `Update`. It starts at 0, so before any
  /// `SetQuaternion` call the angle-axis rotation is the identity.
  /// </summary>
  static float zeroy = 0f;

  void Update()
  {
      

     // Recomputed every frame because the axis is taken in the head frame, which changes as the
     // head moves; only the stored yaw stays fixed.
     if (torbenixManager != null)
     {
          var rotatedAxis = Quaternion.Inverse(TorbenixManager.SDK.HeadPose.Orientation) * new Vector3(0f, 1f, 0f);
          Quaternion rotateY = Quaternion.AngleAxis(zeroy, rotatedAxis);

          TorbenixManager.SDK.ZeroQuaternion = rotateY;
      }

    // Keyboard shortcuts: A requests the adapter rig through `FirstSelect`, Q/W/E apply the home,
    // flat video and 360 video setups, and C/D call `IsUsbConnected` with true or false.
    if (Input.GetKeyUp(KeyCode.A))
    {
        FirstSelect("false");
    }

     if (Input.GetKeyUp(KeyCode.Q))
      {
          ChangeTorbenixByPageState(GameStateEnum.HomePage);
      }

      if (Input.GetKeyUp(KeyCode.W))
      {
          ChangeTorbenixByPageState(GameStateEnum.VideoPlayPage);
      }
      
      if (Input.GetKeyUp(KeyCode.E))
      {
          ChangeTorbenixByPageState(GameStateEnum.Video360PlayPage);
      }

      if (Input.GetKeyUp(KeyCode.C))
      {
          IsUsbConnected("true");
      }

      if (Input.GetKeyUp(KeyCode.D))
      {
          IsUsbConnected("false");
      }

      
      // Rig swaps happen only here: the setters just record `flag` and raise `needChangeSdk`, so
      // several requests in one frame collapse into one swap using the last `flag`. The request is
      // cleared before `updateState` runs.
      if (needChangeSdk)
      {
          Debug.Log("needChangeSDK udpate =============");
          needChangeSdk = false;
          updateState(flag);
      }
  }

  bool needChangeSdk = false;
  
  /// <summary>
  /// Switches to the TORBENIX rig when isTorbenix is true, otherwise to the adapter rig. It copies the
  /// skybox materials from the old rig to the new one so the scene looks the same, then replays
  /// curState and destroys the old rig.
  /// </summary>
  void updateState(bool isTorbenix){
      LoadPrefabs();
      if(isTorbenix){
          Debug.Log("torbenixManager---------------------------------");
          // Scene-wide switches: the TORBENIX rig runs without gyro and with the adapter locked,
          // and the adapter branch sets the reverse.
          ScenesParams.IsUseGyro = false;
          ScenesParams.IsLockedAdapter = true;
      if(torbenixManager == null){
            Debug.Log("torbenixManager == null =========================");
            torbenixManager = Instantiate(torbenixPrefab);
        torbenixManager.transform.parent = gameObject.transform;
                  
        Debug.Log("TorbenixSetting's Start");
        // Headset events are subscribed only when the TORBENIX rig is created and unsubscribed when it
        // is torn down, so the handlers are never doubled.
        TorbenixManager.SDK.OnLogicSwitchFalse += LogicSwitcherOFF;
        TorbenixManager.SDK.OnLogicSwitchTrue += LogicSwitcherON;
    
        TorbenixManager.SDK.OnTouchMoveForward += PageForward;
        TorbenixManager.SDK.OnTouchMoveBackward += PageBackward;
        
      }else{
          Debug.Log("torbenixManager != null =========================");
      }
      ToolCompents.GetComponent<HeadAimControler>("HeadAim").ChangeHead(torbenixManager);


      // Only when an adapter rig exists are the skyboxes copied, the page state replayed and the
      // old rig destroyed; a first TORBENIX start with no adapter rig skips all three.
      if (adapterManager != null)
      {
          Debug.Log("Destory  adapterManager=========================");
              // `lL` and `lR` are always the adapter rig's cameras, and `rL` and `rR` the TORBENIX
              // rig's. Here materials go from adapter to TORBENIX, and the other branch copies the
              // reverse. Both rigs need Skybox components on these cameras.
              Transform lL = adapterManager.transform.FindChild("Head/TorbenixCamera/LeftCamera");
              Transform lR = adapterManager.transform.FindChild("Head/TorbenixCamera/RightCamera");

              Transform rL = torbenixManager.transform.FindChild("Head/TorbenixCamera/LeftCamera");
              Transform rR = torbenixManager.transform.FindChild("Head/TorbenixCamera/RightCamera");

              Material leftMat = lL.GetComponent<Skybox>().material;
              Material rightMat = lR.GetComponent<Skybox>().material;

              rL.GetComponent<Skybox>().material = leftMat;
              rR.GetComponent<Skybox>().material = rightMat;
          
      
              
        Debug.Log("TK : Set" +curState);
          // Runs with `flag` already true and the new rig in place, so the page setup and
          // backdrops land on the new rig, not on the one about to be destroyed.
          ChangeTorbenixByPageState(curState);
        
          // `DestroyObject` takes effect at the end of the frame and the field keeps its
          // reference; later creation checks rely on Unity reporting a destroyed object as null.
          DestroyObject(adapterManager);
      }
          
      }else{
      
      Debug.Log("adapterManager---------------------------------");

      ScenesParams.IsUseGyro = true;
      ScenesParams.IsLockedAdapter = false;
      if(adapterManager == null)
      {
          adapterManager = Instantiate(adapterPrefab);
          adapterManager.transform.parent = gameObject.transform;
      }
      ToolCompents.GetComponent<HeadAimControler>("HeadAim").ChangeHead(adapterManager);
      if (torbenixManager != null)
      {
          Debug.Log("kill torbenixManager=====");
           Debug.Log("TorbenixSetting's Start");
        // Handlers are removed before the rig is destroyed, mirroring the subscription made when
        // it was created.
        TorbenixManager.SDK.OnLogicSwitchFalse -= LogicSwitcherOFF;
        TorbenixManager.SDK.OnLogicSwitchTrue -= LogicSwitcherON;

        TorbenixManager.SDK.OnTouchMoveForward -= PageForward;
        TorbenixManager.SDK.OnTouchMoveBackward -= PageBackward;
              
              Transform lL = adapterManager.transform.FindChild("Head/TorbenixCamera/LeftCamera");
              Transform lR = adapterManager.transform.FindChild("Head/TorbenixCamera/RightCamera");

              Transform rL = torbenixManager.transform.FindChild("Head/TorbenixCamera/LeftCamera");
              Transform rR = torbenixManager.transform.FindChild("Head/TorbenixCamera/RightCamera");

              Material leftMat = rL.GetComponent<Skybox>().material;
              Material rightMat = rR.GetComponent<Skybox>().material;

              lL.GetComponent<Skybox>().material = leftMat;
              lR.GetComponent<Skybox>().material = rightMat;
              
          Debug.Log("TK : Set"+curState+"may:"+ClientDaemon.Instance.stateMachine.getCurState()._id);
          ChangeTorbenixByPageState(curState);
          DestroyObject(torbenixManager);
      }

      }
  }
  /// <summary>
  /// Only the exact lowercase string `true` selects the TORBENIX rig and updates distortion from
  /// the headset. Any other value, null included, selects the adapter rig. The swap waits for the
  /// next `Update`.
  /// </summary>
  void IsUsbConnected(string isConnected)
  {
      
      Debug.Log("IsUsbConnected -------------------- "+ isConnected );
      if ("true".Equals(isConnected))
      {
          flag = true;
          SetDistortionWhenDeviceIn();
      }
      else
      {
          flag = false;
      }
      needChangeSdk = true;
  }
  /// <summary>
  /// Same request path as `IsUsbConnected`, but it also accepts `True` and leaves distortion
  /// untouched.
  /// </summary>
  void FirstSelect(string isLock)
  {
      Debug.Log("FistSelect----------------------- ： "+ isLock );
      
    if("true".Equals(isLock) || "True".Equals(isLock)){
      flag = true;
    }else{
      flag = false;
    }
      needChangeSdk = true;
  }

  /// <summary>
  /// Waits 15 seconds, then logs this object's hierarchy through `PrintChilds`.
  /// </summary>
  IEnumerator PrintChild()
  {
      yield return new WaitForSeconds(15f);
      Debug.Log("AppstoreVRManager's PrintChild");
      PrintChilds(transform, string.Empty);
  }

  /// <summary>
  /// Logs leaf paths with at most two ancestors. For root R holding A holding B, `PrintChilds(R,
  /// "")` recurses into A with prefix R and logs `R.A.B`. With R&gt;A&gt;B&gt;C it logs `A.B.C`,
  /// because only the grandparent, parent and leaf names are kept.
  /// </summary>
  void PrintChilds(Transform parent,string grandParent)
  {
      if (parent == null) return;
      
      if (parent.childCount == 0)
      {
          Debug.Log(grandParent + "." + parent.gameObject.name);
      }else
      {
          for (int i = 0; i < parent.childCount; i++)
          {
              var child = parent.GetChild(i);
              if (child != null)
              {
                if (child.childCount > 0)
                {
                    PrintChilds(child, parent.gameObject.name);
                }else{
                    Debug.Log(grandParent + "." + parent.gameObject.name + "." + child.gameObject.name);
                }
              }
          }
      }
      
  }
  
  /// <summary>
  /// The PlayerPrefs key `distortion` holds -1 when unset, otherwise 1 or 0. When unset, the
  /// TORBENIX rig reads the SDK's correction method without saving it. The adapter path computes
  /// the value and saves it, so 44 FPS stores 0 and later launches read false without checking FPS
  /// again.
  /// </summary>
  public void SetDistortionWhenInit()
  {   
      int distortion = PlayerPrefs.GetInt("distortion", -1);
      Debug.Log("distortion: " + distortion);
      if (distortion == -1)
      {
          if (flag)
          {
              DataInterchange.Instance.distortion =
              TorbenixManager.SDK.DistortionCorrection == TorbenixManager.DistortionCorrectionMethod.Hardware;
          }
          else
          {//如果是安卓飞机，则按照安卓飞机的帧率情况进行判断，45帧以上则显示左右眼镜视图，反之则不显示
              DataInterchange.Instance.distortion = DataInterchange.Instance.deviceFPS >= 45;
              PlayerPrefs.SetInt("distortion", DataInterchange.Instance.distortion ? 1:0);
              PlayerPrefs.Save();
          }
      }
      else
      {
          DataInterchange.Instance.distortion = distortion == 1;
      }

      Debug.Log("DataInterchange.Instance.distortion: " + DataInterchange.Instance.distortion);
  }

  /// <summary>
  /// Does nothing while the adapter rig is selected. With TORBENIX, distortion follows hardware
  /// correction, and if the main page is the current state its `SwitchDistortionButtons` is called
  /// with false.
  /// </summary>
  public void SetDistortionWhenDeviceIn()
  {
      if (flag)
      {
        DataInterchange.Instance.distortion = TorbenixManager.SDK.DistortionCorrection == TorbenixManager.DistortionCorrectionMethod.Hardware;
          FSMStateMachine fsm = ClientDaemon.Instance.stateMachine;
          if (fsm != null)
          {
              FSMState fsmState = fsm.getCurState();
              if (fsmState != null && fsmState is MainPageState)
              {
                  ((MainPageState) fsmState).SwitchDistortionButtons(false);
              }
          }
      }
  }
}
