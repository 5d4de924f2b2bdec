/*
 * Holds one lazily created shared instance that carries values between screens: the selected
 * resource, the local file and play paths with their video type, UI depth and display settings,
 * and page-jump fields. Clear resets only the data type, resource id, paths and local resource
 * type, and leaves type, settings and jump fields as they are.
 */
using UnityEngine;

public class DataInterchange{

	public DataInterType _dataType;
	public int resourceid = -1;
	public string LocalfilePath = string.Empty;
	public int Lv_resourceType = -1;
	public VideoTypes type;
	public string PlayPath = string.Empty;
	public float k_uiRootNearPositionZ = 40f ;
	public float k_uiRootFarPositionZ = 50f ;
	public bool distortion = true;
	public float deviceFPS = 60f;
	public bool playedWelcome = false;
	public bool showedDeviceFPSTips = false;
	public bool deviceUSBOnBottom = true;

	public DataInterchange(){

	}

	private static DataInterchange _instance;

	/// <summary>
	/// The first read creates the instance, and every later read returns that same object.
	/// </summary>
	public static DataInterchange Instance{
		get{
		    if(_instance == null){
			_instance = new DataInterchange();
		   }
		   return _instance;
		}
    }
    
    public void Clear(){
		_dataType = DataInterType.Null;
		resourceid = -1;
		LocalfilePath = string.Empty;
		Lv_resourceType = -1;
		PlayPath = string.Empty;
    }

	public void SetConst(string path,VideoTypes _type){
		PlayPath = path;
		type = _type;
	}

	public HomseStateEnum _jumpMainState ;
	public int _jumpPage = 1;
	public int _jumpStartPage = 1;
	public bool _jumpIsMainKind = false;
	public int _jumpDonwFlag = -1;
	public int _jumpMainTypeID = -1;
	public int _jumpMainKindID =-1;

}
