/*
 * Turns numeric resource type codes and file paths into the playback mode numbers 0–5 listed on
 * GetResourceMediaMode. It also sorts type codes into panoramic or 3D and formats byte counts for
 * display. The two path helpers apply the same lowercase substring tests. So for any path, the
 * type code from GetResourceTypeFromPath maps through GetResourceMediaMode to the mode from
 * GetResourceMediaModeFromPath. For example, lr gives code 34 or 18, which map to modes 3 and 0.
 */
using UnityEngine;
using System;
/*
 * 视频类型相关工具
 */
public class VideoTypeUtil
{
	public VideoTypeUtil ()
	{
	}

	/**
	 * 播放模式类型:
	 * 0 - left-right-360
	 * 1 - top-bottom-360
	 * 2 - full-360
	 * 3 - left-right-theater
	 * 4 - top-bottom-theater
	 * 5 - full-theater
	 */
	public static int GetResourceMediaMode (String resType)
	{
		// int.Parse throws on null or non-numeric text, unlike the TryParse checks below. For
		// example, "34" and "36" both give mode 3.
		int resTypeInt=int.Parse (resType);
		// Unlisted codes fall back to mode 1 (top-bottom-360).
		int mode=1;
		switch (resTypeInt) {
		case 17:
			mode=1;
			break;
		case 18:
			mode=0;
			break;
		case 20:
			mode=2;
			break;
		case 33:
			mode=4;
			break;
		case 34:
		case 36:
			mode=3;
			break;
		case 49:
			mode=5;
			break;
		default:
			break;
		}
		return mode;
	}

	/*
	 * 全景视频类型
	 */ 
	public static bool IsPanoVideo (string resTypeString)
	{
		int resType = 0;
		// A non-numeric string returns false here. Code 31 counts as panoramic, but
		// GetResourceMediaMode gives it the default mode 1.
		bool isInt=int.TryParse (resTypeString,out resType);
		if (isInt == false) {
			return isInt;
		}
		switch (resType) {
		case 17:
		case 18:
		case 20:
		case 31:
			isInt = true;
			break;
		default:
			isInt = false;
			break;
		}
		return isInt;
	}

	/// <summary>
	/// Code 47 counts as 3D but gets the default mode 1 from GetResourceMediaMode. Code 49 maps to
	/// mode 5 but is not in this list.
	/// </summary>
	public static bool Is3DVideo (string resTypeString)
	{
		int resType = 0;
		bool isInt=int.TryParse (resTypeString,out resType);
		if (isInt == false) {
			return isInt;
		}
		switch (resType) {
		case 33:
		case 34:
		case 36:
		case 47:
			isInt = true;
			break;
		default:
			isInt = false;
			break;
		}
		return isInt;
	}

	/*
	 * 视频类型的文字描述
	 */ 
	public static String GetTextTypeForVideo (string type)
	{
		// Any type that is not panoramic, including unparsable text, gets the 3D label.
		if (IsPanoVideo (type)) {
			return "全景视频";
		}
		return "3D视频";
	}

	/// <summary>
	/// 整理成合适的KB/MB/G/B大小字符串
	/// </summary>
	public static string GetFileSize (string byteSize)
	{
		// Thresholds are powers of 1024. "500" gives "500.00 Byte", since F2 still prints two
		// decimals for a long. "1536" gives "1.50 K". A negative count falls into the Byte branch.
		long fileSize = 0L;
		bool isLong = long.TryParse (byteSize, out fileSize);
		if (isLong == false) {
			return string.Empty;
		}

		string sizeText = string.Empty;

		if (fileSize < 1024.0) {
			sizeText = fileSize.ToString ("F2") + " Byte";
		} else if ((fileSize >= 1024.0) && (fileSize < 1048576L)) {
			sizeText = (fileSize / 1024.0).ToString ("F2") + " K";
		} else if ((fileSize >= 1048576L) && (fileSize < 1073741824L)) {
			sizeText = (fileSize / 1024.0 / 1024.0).ToString ("F2") + " M";
		} else if (fileSize >= 1073741824L) {
			sizeText = (fileSize / 1024.0 / 1024.0 / 1024.0).ToString ("F2") + " G";
		}

		return sizeText;
	}

	/*
	 * 判断自身所在播放环境是360还是戏院
	 */
	public static bool IsInVideo360 (int mode)
	{
		// Modes 0–2 are 360 and modes 3–5 are theater. Any other value is false in both checks.
		if (mode == 0 || mode == 1 || mode == 2) {
			return true;
		}
		return false;
	}

	public static bool IsInCenima (int mode)
	{
		if (mode == 3 || mode == 4 || mode == 5) {
			return true;
		}
		return false;
	}

	/*
	 * 根据文件路径来判断视频类型
	*/
	public static int GetResourceMediaModeFromPath (string pathsrc)
	{
		int layeroutType = 2;
		//默认类型
		int sceneType = 0;
		//全景
		string pathLower = pathsrc.ToLower ();
		// The tests match anywhere in the lowercased path, folder names included. For example,
		// "movies/pano_tb.mp4" is panoramic top-bottom, giving mode 1. A null path throws at
		// ToLower.
		if (pathLower.IndexOf ("pano") > -1 || pathLower.IndexOf ("全景") > -1 || pathLower.IndexOf ("360") > -1) {
			sceneType = 1;
		} else {
			sceneType = 0;
		}
		//播放模型的类型
		if (pathLower.IndexOf ("lr") > -1 || pathLower.IndexOf ("lf") > -1) {
			layeroutType = 0;
		} else if (pathLower.IndexOf ("tb") > -1) {
			layeroutType = 1;
		} else {
			layeroutType = 2;
		}
		int mode = 1;
		if (sceneType == 1) {
			if (layeroutType == 0) {		//Left-Right
				mode = 0;
			} else if (layeroutType == 1) {	//Top-bottom
				mode = 1;
			} else {				//full
				mode = 2;
			}
		} else {
			if (layeroutType == 0) {		//Left-Right
				mode = 3;
			} else if (layeroutType == 1) {	//Top-bottom
				mode = 4;
			} else {				//full
				mode = 5;
			}
		}
		return mode;
	}

	public static int GetResourceTypeFromPath (string pathsrc)
	{
		int layeroutType = 2;
		//默认类型
		int sceneType = 0;
		//全景
		string pathLower = pathsrc.ToLower ();
		if (pathLower.IndexOf ("pano") > -1 || pathLower.IndexOf ("全景") > -1 || pathLower.IndexOf ("360") > -1) {
			sceneType = 1;
		} else {
			sceneType = 0;
		}
		//播放模型的类型
		if (pathLower.IndexOf ("lr") > -1 || pathLower.IndexOf ("lf") > -1) {
			layeroutType = 0;
		} else if (pathLower.IndexOf ("tb") > -1) {
			layeroutType = 1;
		} else {
			layeroutType = 2;
		}
		int resType = 17;
		if (sceneType == 1) {
			if (layeroutType == 0) {//Left-Right
				resType = 18;
			} else if (layeroutType == 1) {//Top-bottom
				resType = 17;
			} else {//full
				resType = 20;
			}
		} else {
			if (layeroutType == 0) {//Left-Right
				resType = 34;
			} else if (layeroutType == 1) {//Top-bottom
				resType = 33;
			} else {//full
				resType = 49;
			}
		}
		return resType;
	}
}
