/*
 * Pages downloaded videos by wiring the base count and slice delegates to AppStoreUnity's
 * downloaded-video calls, which work only after ApplyInfo has found it.
 */
using UnityEngine;

public class HasDownLocalVidelCtr : BaseIContorller
{
	public HasDownLocalVidelCtr(int typeid,FSMState parent) : base(typeid,parent){
		_appSize = callDownloadedVideoSize;
		_applyData = callDownloadedVedioInfo;
	}

	public  void callDownloadedVideoSize(){
		_appStroeUnity.callDownloadedVideoSize ();
	}
	
	public void callDownloadedVedioInfo(int offset,int size){
		_appStroeUnity.callDownloadedVedioInfo (offset, size);
	}
}
