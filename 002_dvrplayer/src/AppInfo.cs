/// <summary>
/// Adds an app's package name, update time and version fields to BaseData.
/// </summary>
public class AppInfo : BaseData
{
    //包名
    public string packageName { get; set; }

    //更新时间
    public string updateTime { get; set; }

	public string versionCode{get;set;}
	
    //版本名称
    public string versionName { get; set; }
}
