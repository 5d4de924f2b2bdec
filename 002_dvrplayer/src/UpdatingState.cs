/*
 * First state of the machine. On entering, it reads the scene distances and the frame rate from
 * AppStoreUnity into DataInterchange. On Update it asks whether the app was launched to play a
 * video. A first jump field of "true" sends the machine to VideoState, with the file path,
 * resource type and ID copied into DataInterchange; any other value goes to HomePage.
 */
using UnityEngine;

public class UpdatingState : FSMState
{
	private AppStoreUnity _appStroeUnity;

    private UpdateProgressType progress = UpdateProgressType.Complete;

    public UpdatingState() : base("UpdatingState", (uint)GameStateEnum.UPDATING, FSMStateType.STATE_START)
    {

    }

    public override void OnEnter(FSMTranslation translatioin)
    {
		_appStroeUnity = GameObject.Find ("APP_TO_UNITY(Clone)").GetComponent<AppStoreUnity>();
		InitUnitySceneDistance ();
    }

    public override void OnLeave(FSMTranslation translatioin)
    {

    }

    public override void Update(float deltaTime)
    {
        if (progress == UpdateProgressType.Complete)
        {
            CheckJumpInfo ();
        }
    }

	public string[] callJumpInfo(){
		return _appStroeUnity.callJumpInfo ();
	}

	public void setJumpToPlayVideo(bool jump){
		_appStroeUnity.setJumpToPlayVideo (jump);
	}

	public void CheckJumpInfo(){
		Debug.Log ("检测是否由2D跳转=================");
		string[] jumpData = callJumpInfo ();
		Debug.Log ("1111=====");
		// The jump flag is cleared right after reading, before the data is acted on.
		setJumpToPlayVideo (false);
		if("true" == jumpData[0]){
			Debug.Log ("2D跳转播放器=================");
			//跳转播放器
			JumpToPlay (jumpData);
		}else{
			Debug.Log ("直接到首页=================");
			//走正常流程
			ClientDaemon.Instance.stateMachine.changeState((uint)GameStateEnum.HomePage);
		}
	}

	public void JumpToPlay(string[] data){
		// The array needs at least six entries; any index or parse failure lands in the catch and
		// falls back to HomePage.
		try{
			Debug.Log ("2D传参信息解析,Length : "+data.Length+",  FilePath:"+data[1]+", ResourceType:"+data[2]+", IsLocalVideo:"+data[3]);
			if(data.Length >= 4 ){
				Debug.Log ("2D传参信息解析 ResourceID : "+data[5]);
			}
			// The local path is set only when the fourth field is "true"; otherwise this method
			// leaves it untouched.
			if(data[3] == "true"){
				DataInterchange.Instance.LocalfilePath = data[1];
			}
			DataInterchange.Instance.resourceid = int.Parse(data[5]);
			DataInterchange.Instance.Lv_resourceType = int.Parse(data[2]);
			ClientDaemon.Instance.stateMachine.changeState((uint)GameStateEnum.VideoState);
			
		}catch{
			Debug.LogError ("Pasing Jump Info Error! 返回首页========");
			ClientDaemon.Instance.stateMachine.changeState((uint)GameStateEnum.HomePage);
		}
	}

	private void InitUnitySceneDistance(){
		Debug.Log ("InitUnitySceneDistance has been called");
		if(_appStroeUnity == null){
			return;
		}
		float[] distances = _appStroeUnity.GetUnitySceneDistance ();
		// Only a three-element array is used, and each entry of zero or below keeps the existing
		// value; a new frame rate also triggers SetDistortionWhenInit.
		if(distances != null && distances.Length == 3){
			Debug.Log ("InitUnitySceneDistance MainMenu: "+distances[0]+", Cinema: "+distances[1]+", deviceFPS: "+distances[2]);
			if(distances[0] > 0){
				DataInterchange.Instance.k_uiRootNearPositionZ = distances[0];
			}
			if(distances[1] > 0){
				DataInterchange.Instance.k_uiRootFarPositionZ = distances[1];
			}
			if(distances[2] > 0){
				DataInterchange.Instance.deviceFPS = distances[2];
				AppstoreVRManager.Instance.SetDistortionWhenInit();
			}
		}
	}
}
