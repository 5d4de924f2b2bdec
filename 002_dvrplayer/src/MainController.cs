/*
 * Serves the home page and holds at most one KindController. GetCurCtr returns that kind
 * controller while one exists, and itself otherwise.
 */
using UnityEngine;

public class MainController : BaseIContorller
{
	private KindController _curkindctr;

	public MainController(int typeid,FSMState parent) : base(typeid,parent){

	}
	public override void ApplyInfo(){
		
		// The base call finds _appStroeUnity first, which the home-info request needs.
		base.ApplyInfo ();
		_appStroeUnity.callHomeInfo ();
	}

	public void CreateKindController(int typidss,int turnID){
		Debug.Log ("======================3333=======");
		_curkindctr = null;
		_curkindctr = new KindController (typidss, _parent,this);
		_curkindctr.kindID = turnID;
	}

	public void SetcurkindctrNull(){
		_curkindctr = null;
	}
	public BaseIContorller GetCurCtr(){
		if(_curkindctr == null){
			return this;
		}else{
			return _curkindctr;
		}
	}
}
