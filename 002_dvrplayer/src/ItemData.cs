using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// One grid slot: the content shown in it and its view objects. The parameterless form holds
/// content only and is copied into a slot.
/// </summary>
public class ItemData {

	public DataInterType _type = DataInterType.Null;
	public int typeid = -1;
	public int onlyId = -1;
	public GameObject UIobj;
	public string iconUrl;
	public string filePath;
	public string downUrl;
	public string gm_packageName;
	public int resourceID = -1;
	public int videoDuration;
	public int Lv_resourceType = -1;
	public int gm_resourceType = -1;
	public HomeGameState _videoState = HomeGameState.Null;
	public HomeGameState _gameState = HomeGameState.Null;

	private int _itemID;
	private string _name = string.Empty;
	private GameObject _texobj;
	private GameObject _playBtn;
	private GameObject _iconBtn;
	private GameObject _kindBtn;
	private GameObject _speed;
	private GameObject _pic;

	public ItemData(int itemid,GameObject imageobj,GameObject texobj,GameObject b_play,GameObject i_icon,GameObject i_kind,GameObject speed,GameObject uv,GameObject pic){
		_itemID = itemid;
		UIobj = imageobj;
		_texobj = texobj;
		_playBtn = b_play;
		_iconBtn = i_icon;
		_kindBtn = i_kind;
		_speed = speed;
		_pic = pic;
	}

	public ItemData(){

	}

	public int ItemID{
		get{
			return _itemID;
		}
	}

	/// <summary>
	/// Setting the name writes it to the slot's title text at once.
	/// </summary>
	public string name{
		get{
			return _name;
		}
		set{
			_name = value;
			if(_texobj != null){
				_texobj.GetComponent<Text>().text = value;
			}
		}
	}

	public virtual void Clear(){
		onlyId = -1;
		typeid = -1;
		name = string.Empty;
		iconUrl = null;
		filePath = null;
		downUrl = null;
		gm_packageName = null;
		resourceID = -1;
		videoDuration = 0;
		Lv_resourceType = -1;
		gm_resourceType = -1;
		_videoState = HomeGameState.Null;
		_gameState = HomeGameState.Null;
		_speed.GetComponent<Text>().text = string.Empty;
		_pic.GetComponent<Image>().sprite = null;
	}

	public bool isEmeny(){
		return onlyId <= 0;
	}

	/// <summary>
	/// Videos show the play button, games the icon button and topics the kind button.
	/// </summary>
	public void ShowBtn(){
		HideBtn();
		if(_type == DataInterType.LocalVideo || _type == DataInterType.VideoDetails){
			_playBtn.SetActive(true);
		}else if(_type == DataInterType.LocalGame || _type == DataInterType.GameDetails){
			_iconBtn.SetActive(true);
		}else if(_type == DataInterType.VideoProject || _type == DataInterType.GameProject){
			_kindBtn.SetActive(true);
		}
	}

	public void HideBtn(){
		_playBtn.SetActive(false);
		_iconBtn.SetActive(false);
		_kindBtn.SetActive(false);
	}

	/// <summary>
	/// Videos go to the player (state 4) the way UpdatingState.JumpToPlay does, topics open their
	/// category list, installed games start and any other game counts down to the app store.
	/// </summary>
	public void TriggerEvent(){
		MainPageState page = ClientDaemon.Instance.stateMachine.getCurState() as MainPageState;
		if(_type == DataInterType.LocalVideo || _type == DataInterType.VideoDetails){
			if(_type == DataInterType.LocalVideo){
				DataInterchange.Instance.LocalfilePath = filePath;
			}
			DataInterchange.Instance.resourceid = resourceID;
			DataInterchange.Instance.Lv_resourceType = Lv_resourceType;
			ClientDaemon.Instance.stateMachine.changeState((uint)GameStateEnum.VideoState);
		}else if(_type == DataInterType.VideoProject){
			page.callVideoListByMarkSize(resourceID);
		}else if(_type == DataInterType.GameProject){
			page.callGameListByMarkSize(resourceID);
		}else if(_type == DataInterType.LocalGame || _type == DataInterType.GameDetails){
			if(_gameState == HomeGameState.Installed){
				GameObject.Find("APP_TO_UNITY(Clone)").GetComponent<AppStoreUnity>().startApp(gm_packageName);
			}else{
				page.startToAppStoreTimer();
			}
		}
	}

	public void SetImage(string localPath){
		SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(getImage(localPath));
	}

	IEnumerator getImage(string path){
		WWW wwwTexture = new WWW("file://" + path);
		yield return wwwTexture;
		if(wwwTexture.error == null){
			Texture2D texture = wwwTexture.texture;
			_pic.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}else{
			Debug.Log("SetImage false ==== " + path);
		}
		wwwTexture.Dispose();
	}

	/// <summary>
	/// Host status strings are "DOWNLOAD_" and the state name in capitals, e.g. DOWNLOAD_INSTALLED;
	/// anything else gives Null.
	/// </summary>
	public void SetGameStatusByString(string status){
		HomeGameState state = HomeGameState.Null;
		foreach(HomeGameState s in System.Enum.GetValues(typeof(HomeGameState))){
			if(status == "DOWNLOAD_" + s.ToString().ToUpper()){
				state = s;
			}
		}
		_gameState = state;
	}

	public void SetSpeed(int downLength,int totalSize){
		_gameState = downLength < totalSize ? HomeGameState.Running : HomeGameState.Finish;
		int percent = totalSize > 0 ? (int)((long)downLength * 100 / totalSize) : 0;
		_speed.GetComponent<Text>().text = percent + "%";
	}

	/// <summary>
	/// The progress text shows only while the item is downloading.
	/// </summary>
	public void SetGameSprite(){
		_speed.SetActive(_gameState == HomeGameState.Running);
	}
}
