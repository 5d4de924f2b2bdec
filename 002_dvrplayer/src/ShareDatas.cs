/*
 * Keeps the chosen resource's file name, type code and content type in static properties.
 * SetShareDatas sets them together and derives ResourceMediaMode from the type code.
 */
using UnityEngine;
using dvrplayer;

/**
 * unity内で利用するデーターを管理するためのクラス　
 */
public class ShareDatas
{

	public static string FileName{ get; set;}

	public static string ResourcesType{ get; set;}

	public static string ContentType{ get; set;}

	public static void SetShareDatas (string filename,string resType,string contentType=null)
	{
		FileName = filename;
		ResourcesType = resType;
		ContentType = contentType;
		// GetResourceMediaMode uses int.Parse, so a non-numeric resType throws here. By then the
		// first three properties have already been updated.
		ResourceMediaMode = VideoTypeUtil.GetResourceMediaMode (resType);
	}

	public static MediaType ResourceMediaType{ get; set;}

	public static int ResourceMediaMode{ get; set;}

	public static AppstoreCallUnityDataType CallDataType{ get; set;}

	public static int PlayerMediaMode{ get; set;}
}
