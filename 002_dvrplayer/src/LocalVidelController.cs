using UnityEngine;

public class LocalVidelController : BaseIContorller
{

	/// <summary>
	/// Binds paging to the host's local-video count and page calls.
	/// </summary>
	public LocalVidelController (int typeid,FSMState parent) : base(typeid,parent)
	{
		_appSize = callLocalVideoSize;
		_applyData = callLocalVideoInfo;
	}
	public void callLocalVideoSize(){
		_appStroeUnity.callLocalVideoSize ();
	}
	
	public void callLocalVideoInfo(int offset,int size){
		_appStroeUnity.callLocalVideoInfo (offset, size);
	}
}
