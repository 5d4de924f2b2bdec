/// <summary>
/// Video record; width and height are image sizes kept as strings.
/// </summary>
public class VideoData : BaseData
{
    // 内容类型 点播，轮播，直播
    public string contentType { get; set; }

    //转码任务id
    public string transcodeJobId { get; set; }

    //直播地址
    public string liveUrl { get; set; }

	//图片宽度
	public string width{ get; set;}

	//图片高度
	public string height{get; set;}
}
