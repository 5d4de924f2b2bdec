using UnityEngine;

/// <summary>
/// One row of the download table; sizes are strings and must be parsed before arithmetic.
/// </summary>
public class DownloadInfo {
	// 下载表中的主键
	public string id{get;set;}

	// 资源名字
	public string name{ get; set;} 

	// 资源图标
	public string icon{ get; set; }

	// 资源保存路径
	public string path{get;set;}

	//状态
	public string status{get;set;}

	//类别：视频，游戏，壁纸
	public string type{get;set;}

	//资源类型
	public string resourceType {get;set;}

	//应用包名
	public string packageName {get;set;}

	//已下载大小
	public string downloadSize {get;set;}

	//资源文件大小
	public string fileSize {get;set;}

	//资源下载链接
	public string url {get;set;}

	//资源文件标题
	public string title {get;set;}

	//签名
	public string signutres {get;set;}


}
