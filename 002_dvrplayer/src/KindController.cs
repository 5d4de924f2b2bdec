/*
 * Pages a list filtered by kindID. The type passed in chooses the calls: 10001 wires the video
 * delegates and 10002 the game ones. Any other value leaves both delegates null, so the base class
 * requests nothing.
 */
using UnityEngine;

public class KindController : BaseIContorller
{
	public MainController _main;
	public int kindID = -1;
	public KindController(int typeidss,FSMState parent,MainController main) : base(typeidss,parent){
		Debug.Log ("typeidss : "+typeidss);
		this._main = main;
		if(typeidss == 10001){
			_appSize = callVideoListByMarkSize;
			_applyData = callVideoListByMark;
		}
		if(typeidss == 10002){
			_appSize = callGameListByMarkSize;
			_applyData = callGameListByMark;
		}
	}
	

	public void SetSellNull(){
		_main.SetcurkindctrNull ();
	}
	public void callVideoListByMarkSize(){
	Debug.Log ("callVideoListByMarkSize kindID : "+kindID);
		// MainController sets kindID after construction; a value of zero or below skips the
		// request.
		if(kindID <= 0){
			Debug.LogError ("callVideoListByMarkSize kindID <= 0");
			return;
		}
		_appStroeUnity.callVideoListByMarkSize (kindID);
	}
	
	public void callVideoListByMark(int offset,int size){
		if(kindID <= 0){
			Debug.LogError ("callVideoListByMarkSize kindID <= 0");
			return;
		}
		_appStroeUnity.callVideoListByMark (kindID, offset, size);
	}
	
	public void callGameListByMarkSize(){
		_appStroeUnity.callGameListByMarkSize (kindID);
	}
	
	public void callGameListByMark(int offset,int size){
		_appStroeUnity.callGameListByMark (kindID, offset, size);
	}
}
