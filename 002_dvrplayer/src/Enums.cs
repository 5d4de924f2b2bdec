/// <summary>
/// Shared enums for UI bars, app, download and video states, event and label routing, state machine
/// actions and states, logging, pooling, language and updates. Members count up from 0 by default
/// unless a value is given.
/// </summary>
public enum ActionBarType
{
  VIDEO_PLANE_UI,
  STORE_LIST_UI,
  DOWNLOAD_MANAGER_UI
}

public enum AppStateTypes
{
  None,
  UnDownLoad,
  DownLoading,
  Pause,
  UnInstall,
  Installing,
  Installed
}

public enum AppTypes
{
  App,
  Game
}

public enum AppstoreCallUnityDataType
{
  HOME_APP,
  HOME_VIDEO,
  STORE_APP,
  STORE_PANOVIDEO,
  STORE_3DVIDEO,
  STORE_DOWNLOAD_MANAGER
}

public enum AsyncOpStep
{
  Done,
  Processing,
  Fail,
  Cancel
}

public enum DataInterType
{
  Null,
  LocalVideo,
  LocalGame,
  VideoDetails,
  GameDetails,
  VideoProject,
  GameProject
}

public enum DetailDownloadButtonStatus
{
  DOWNLOAD,
  PLAYLOCAL,
  OPENAPP
}

public enum DownLoadButtonState
{
  download,
  open,
  pause,
  uninstall,
  upgrade
}

public enum DownloadButtonType
{
  download,
  download_click,
  pause,
  pause_click,
  continuedl,
  continuedl_click,
  install,
  install_click,
  open,
  open_click,
  play,
  play_click
}

public enum DownloadItemType
{
  APP,
  VIDEO
}

public enum EventAction
{
  HOME_CINEMA,
  HOME_APP,
  HOME_VIDEO,
  HOME_DOWNLOAD,
  STORE_APP,
  STORE_DOWNLOAD_MANAGER,
  STORE_PANOVIDEO,
  STORE_3DVIDEO,
  LABEL_HOME,
  LABEL_STORE,
  ACTION_NEXT,
  ACTION_BACK,
  ACTION_PREVIOUS,
  DETAIL_BACK,
  DETAIL_ONLINE,
  DETAIL_DOWNLOAD,
  TITLE_PANO,
  TITLE_3D,
  TITLE_LOCAL,
  TOAST_BACK,
  TOAST_TOSTORE,
  LIST_ITEM,
  SORT_ANIMATION,
  SORT_BEAUTY,
  SORT_SHOW,
  SORT_TRAVEL,
  SORT_LIFE
}

public enum FSMActionType
{
  /// <summary>
  /// Starts at 1, so `ACT_LEAVE` is 2 and `ACT_TRANSLATION` 3; no member has the value 0.
  /// </summary>
  ACT_ENTER = 1,
  ACT_LEAVE,
  ACT_TRANSLATION
}

public enum FSMStateType
{
  /// <summary>
  /// Also starts at 1: `STATE_START` is 1, `STATE_END` 2 and `STATE_NORMAL` 3.
  /// </summary>
  STATE_START = 1,
  STATE_END,
  STATE_NORMAL
}

public enum HomeGameState
{
  Null,
  Init,
  Waiting,
  Running,
  Pause,
  Abort,
  Finish,
  Installed
}

public enum HomseStateEnum
{
  Home,
  Video3D,
  VideoVR,
  Game,
  DownLoad
}

public enum LabelType
{
  HOME,
  STORE
}

public enum LanguageType
{
  Chinese,
  English
}

public enum LayerOutType
{
  LAYER_HOME,
  LAYER_STORE,
  LAYER_STORE_LIST_UI,
  LAYER_VIDEO_LIST_UI,
  LAYER_APP_DETAIL_UI,
  LAYER_DOWNLOAD_MANAGER_UI,
  LAYER_TOAST_INFO_UI
}

public enum LogLevel
{
  /// <summary>
  /// Ordered by severity from `DebugLevel` (0) to `FatalLevel` (4), with `None` last at 5.
  /// </summary>
  DebugLevel,
  InformationLevel,
  WarningLevel,
  ErrorLevel,
  FatalLevel,
  None
}

public enum PoolIncreaseMode
{
  None,
  One,
  Double
}

public enum StoreListDataType
{
  NONE,
  HOME_APP,
  STORE_APP,
  STORE_PANOVIDEO,
  STORE_3DVIDEO,
  STORE_APP_TOAST,
  STORE_PANOVIDEO_TOAST,
  STORE_3DVIDEO_TOAST,
  LOCAL_VIDEO
}

public enum StoreListSortType
{
  NONE,
  ANIMATION,
  BEAUTY,
  SHOW,
  TRAVEL,
  LIFE
}

public enum UpdateProgressType
{
  Checking,
  Downloading,
  Installing,
  Complete
}

public enum UpdateStep
{
  Check,
  Download,
  Install,
  Successful,
  Failed
}

public enum VideoPlanListDataType
{
  NONE,
  PANOVIDEO,
  VIDEO3D,
  LOCALVIDEO
}

public enum VideoPlaneClickType
{
  TITLE,
  ITEM
}

public enum VideoStateTypes
{
  UnDownload,
  Downloading,
  Pause,
  Downloaded,
  Local,
  CONTENT_STATE_INVALIDATE
}

public enum VideoTypes
{
  Pano_Left_Right,
  Pano_Up_Down,
  Pano_Normal,
  /// <summary>
  /// `OttVideo` is an alias equal to `Pano_Normal` (2). `Video3D_Left_Right` continues at 3, and
  /// `LocalVideo` ends at 8.
  /// </summary>
  OttVideo = Pano_Normal,
  Video3D_Left_Right,
  Video3D_Up_Down,
  Video3D_Normal,
  None,
  OnlineVideo,
  LocalVideo
}
