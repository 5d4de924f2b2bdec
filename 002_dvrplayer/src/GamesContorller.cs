/*
 * Pages the game list by wiring the base count and slice delegates to AppStoreUnity's game calls.
 */
using UnityEngine;

public class GamesContorller : BaseIContorller
{
	public GamesContorller(int typeid,FSMState parent) : base(typeid,parent){
		_appSize = callGameInfoSize;
		_applyData = callGameInfo;
	}

	public void callGameInfoSize(){
		_appStroeUnity.callGameInfoSize ();
	}
	
	public void callGameInfo(int offset,int size){
		_appStroeUnity.callGameInfo (offset, size);
	}
}
