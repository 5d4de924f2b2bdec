/*
 * Pages resources of one type by passing the controller's typeid with each count and slice request
 * to AppStoreUnity.
 */
using UnityEngine;

public class IIIContorller : BaseIContorller
{

	public IIIContorller (int typeid,FSMState parent) : base(typeid,parent)
	{
		_appSize = callDataTypeSize;
		_applyData = callDataTypeResources;
	}
	public void callDataTypeSize(){
		_appStroeUnity.callDataTypeSize (typeid);
	}

	public void callDataTypeResources(int offset,int size){
		_appStroeUnity.callDataTypeResources (typeid, offset, size);
	}
}
