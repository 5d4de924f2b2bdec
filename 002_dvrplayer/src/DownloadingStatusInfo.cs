/// <summary>
/// Download progress record: URL, id, speed, downloaded and total size, all held as strings.
/// </summary>
public class DownloadingStatusInfo {

    // 下载URL
    public string DLURL { get; set; }

    // 下载ID
	public string DLId { get; set; }

    // 下载速度
    public string DLSpeed { get; set; }

    // 已下载大小
    public string DLLength { get; set; }

    // 总大小
    public string DLTotalSize { get; set; }
}
