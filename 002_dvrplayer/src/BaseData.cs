/// <summary>
/// Plain holder of the string fields shared by resource records, such as id, name, size, URLs, icon
/// path and state; sizes and times are strings too, so any arithmetic needs parsing first.
/// </summary>
public class BaseData
{

    //内容存储路径
	public string iconPath {get;set;}

	//描述
    public string description { get; set; }

    //下载地址
    public string downUrl { get; set; }

    //大小，字符串
    public string fileSize { get; set; }

    //图标展示地址
    public string iconUrl  { get; set;} 


    //资源id
    public string id { get; set; }

    //名字
    public string name { get; set; }

    //图片列表，以“，”分割
    public string photoUrls { get; set; }

    //资源状体
    public string resourceType { get; set; }

    //状态
    public string state { get; set; }

    public string createTime { get; set; }
    public string status { get; set; }
    public string path { get; set; }

    public string poster { get; set; }
}
