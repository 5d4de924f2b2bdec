/*
 * Pages downloaded games by wiring the base count and slice delegates to AppStoreUnity's
 * downloaded-game calls, which work only after ApplyInfo has found it.
 */
using UnityEngine;

public class HasDownLocalGameCtr : BaseIContorller
{
	public HasDownLocalGameCtr(int typeid,FSMState parent) : base(typeid,parent){
		_appSize = callDownloadedGameInfoSize;
		_applyData = callDownloadGameInfo;
	}

	public  void callDownloadedGameInfoSize(){
		_appStroeUnity.callDownloadedGameInfoSize ();
	}
	
	public void callDownloadGameInfo(int offset,int size){
		_appStroeUnity.callDownloadGameInfo (offset, size);
	}
}
