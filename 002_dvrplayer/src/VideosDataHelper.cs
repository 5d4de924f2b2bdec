/*
 * Turns service JSON replies into video data and paths, and writes the play path, video type and
 * local-file details into the shared DataInterchange instance as it parses. It also maps between
 * the service's numeric resource types and the video type numbers 0 to 5, guesses a type from a
 * local file's path, and builds the JSON for an image request.
 */
using UnityEngine;
using LitJson;
using System;
using System.Collections.Generic;


public class VideosDataHelper : MonoBehaviour {

	/// <summary>
	/// Prepended to local paths from replies to form file URLs.
	/// </summary>
	public static string localHead = "file://";
	public static void GetLocalVideoType(string pathsrc,ref int type){
		string tmppath =  pathsrc.ToLower();
		bool isPano = false;
		// Markers match as substrings anywhere in the lowercased path, folder names included. A
		// layout marker pairs with panorama or flat: lr or lf gives 0 or 3, tb gives 1 or 4, and
		// no layout marker gives 2 or 5. So "movie_tb_360.mp4" gives 1.
		if(tmppath.IndexOf("pano") > -1 || tmppath.IndexOf("全景") > -1 || tmppath.IndexOf("360") > -1){
			isPano = true;
		}

		if(tmppath.IndexOf("lr") > -1 || tmppath.IndexOf("lf") > -1){
			if(isPano ){
				type = 0;
			}else{
				type = 3;
			}
		}else if(tmppath.IndexOf("tb") > -1 ){
			if(isPano){
				type = 1;
			}else{
				type = 4;
			}
		}else if(isPano){
			type = 2;
		}else{
			type = 5;
		}
	}

	public static VideosData CreateVideosData(string json){
		Debug.Log ("CreateVideosData json :" +json);
		VideosData vd = new VideosData (int.MaxValue);
		JsonData strObj = JsonMapper.ToObject (json);
		// Any code other than "0" returns null before DataInterchange is touched. Past this point,
		// PlayPath and type are written there before the remaining fields are copied into vd.
		if (!strObj ["code"].ToString ().Equals ("0")) {
			return null;
		}
		JsonData result = strObj ["result"];
		
		string resouceType = result ["resourceType"].ToString ();
		string videoName = result ["name"].ToString ();
	
		string status = result ["status"].ToString ();
		// A finished download plays from its local path as a file URL; any other status streams
		// from liveUrl.
		if (status.Equals ("DOWNLOAD_FINISH")) {
			Debug.Log ("have load --------------");
			DataInterchange.Instance.PlayPath = localHead + result["path"].ToString ();
		} else {
			Debug.Log("online --------------");
			string url = result ["liveUrl"].ToString ();
			DataInterchange.Instance.PlayPath = url;
		}
		int type = 0;
		GetVideoType (int.Parse (resouceType), ref type);
		DataInterchange.Instance.type = (VideoTypes)type;

		List<string> reco = new List<string>();
		JsonData relatedList = result ["relatedList"];
		if(relatedList != null){
			// relatedList may arrive as a JSON string or as an embedded array; either way
			// GetRecommend receives JSON text.
			string relatedJson =  relatedList.IsString ? relatedList.ToString() : relatedList.ToJson();
			reco = GetRecommend(relatedJson);
		}


		vd._videoType = (VideoTypes)type;
		vd.recommend = reco;
		// A negative resourceid, the value Clear sets, marks the video Downloaded.
		if(DataInterchange.Instance.resourceid < 0 ){
			vd._type = VideoStateTypes.Downloaded;
		}
		vd.videoName = videoName;
		vd.status = status;
		vd.height = result["height"].ToString();
		vd.width = result["width"].ToString();
		vd.iconUrl = result["iconUrl"].ToString ();
		vd.poster = result["poster"].ToString ();
		vd.description = result["description"].ToString ();

		vd.downUrl = result["downUrl"].ToString ();
		vd.fileSize = result["fileSize"].ToString ();
		vd.quality =  result["quality"].ToString ();

		return vd;
	}

	public static string CreateImageJson(int type,int onlyid,string url,string height,string width){
		JsonData obj = new JsonData();
		JsonData item = new JsonData();
		item ["typeId"] = type;
		item ["onlyId"] = onlyid;
		item ["imageUrl"] = url + "@!130x120";
		Debug.Log ("JR : CreateImageJson" + item.ToJson());
		// Adding to an empty JsonData makes it an array, so the result is a one-element array
		// holding this item.
		obj.Add (item);
		return obj.ToJson ();
	}

	public static string GetImage(string json){
		JsonData strObj = JsonMapper.ToObject (json);
		int code = int.Parse (strObj ["code"].ToString ());
		if(code != 0){
			return null;
		}
		JsonData result = strObj ["result"];
		string path =  localHead + result ["iconPath"].ToString ();
		Debug.Log ("JR : GetImage " + path);
		return path;
	}

	public static void GetVideoType(int resourceType,ref int type){
		switch (resourceType) {
		case 17:
			type = 1;
			break;
		case 18:
			type = 0;
			break;
		case 20:
			type = 2;
			break;
		case 33:
			type = 4;
			break;
		case 34:
		// 34 and 36 both map to 3, so GetResourceType turns 3 back into "36". Unknown codes leave
		// type unchanged, which in CreateVideosData means 0.
		case 36:
			type = 3;
			break;
		case 65:
			type = 5;
			break;
		default:
			break;
		}
		
	}
	public static void GetResourceType(int type,ref string resouceType){
		switch (type) {
		case 0:
			resouceType = "18";
			break;
		case 1:
			resouceType = "17";
			break;
		case 2:
			resouceType = "20";
			break;
		case 3:
			resouceType = "36";
			break;
		case 4:
			resouceType = "33";
			break;
		case 5:
			resouceType = "65";
			break;	
		default:
			break;
		}
		
	}
	private static void GetFileSize(ref string size){
		long intSize = 0;//byte单位
		// A value that fails to parse leaves intSize at 0 and ends as "0.00 Byte"; 1536 gives
		// "1.50 K".
		bool isLong = long.TryParse (size, out intSize);
		if (!isLong) {
			size = String.Empty;
		}
		double dSize = intSize;

		if(dSize < 1024){
			//1024
			size = dSize.ToString ("F2") + " Byte";
		}else if(dSize >= 1024 && dSize < 1048576){
			//1024  * 1024
			size = (dSize / 1024).ToString ("F2") + " K";
		}else if(dSize >= 1048576 && dSize < 1073741824){
			//1024 * 1024 * 1024
			size = (dSize / 1024 / 1024).ToString ("F2") + " M";
		}else if(dSize >= 1073741824){
		}
	}

	private static void GetTime(ref string time){
		int intTime = 0;//ms毫秒
		bool isInt = int.TryParse (time, out intTime);
		if (!isInt) {
			time = String.Empty;
		}
	
		// Gives whole minutes, truncated, plus a unit suffix: "125000" gives 2, and an unparsable
		// value gives 0.
		time = (intTime / 60000).ToString() + "分钟";
	}

	private static List<string> GetRecommend(string str){
		List<string> reco = new List<string>();
		if (str == String.Empty) {
			return reco;
		}
		
		JsonData list = JsonMapper.ToObject (str);
		if (list != null) {
			// Each element must hold id.value, and its text is collected in list order.
			for(int j = 0; j < list.Count; j++){
				JsonData id = list[j]["id"];
				JsonData value = id["value"];
				reco.Add(value.ToString ());
			}
		}
		return reco;
	}

	public static bool LocalVideoData(string json){
		Debug.Log ("json : " + json);
		JsonData strObj = JsonMapper.ToObject (json);
		int code = 0;
		bool isInt = int.TryParse (strObj ["code"].ToString(), out code);
		// Here a code of 0 means failure and returns false. A non-zero code stores filePath and
		// resourceType in DataInterchange and returns true; a code that is not an integer returns
		// false.
		if (isInt) {
			if(code == 0){
				Debug.Log("Local Video Fail");
				return false;
			}else{
				string path = strObj ["filePath"].ToString();
				int resourceType = int.Parse(strObj["resourceType"].ToString());
				Debug.Log("FilePath:~~" + path + "  LVTYPR :" + resourceType);
				DataInterchange.Instance.LocalfilePath = path;
				DataInterchange.Instance.Lv_resourceType = resourceType;
				return true;
			}

		}
		return false;
	}
}
