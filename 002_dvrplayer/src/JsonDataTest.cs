/*
 * Supplies fixed JSON text for testing the list parsers without a device or server. One method
 * returns a six-entry video array, and the other returns an empty string for the app list.
 */
using UnityEngine;

/// <summary>
/// Holds no state; both methods are static and return literals.
/// </summary>
public class JsonDataTest  {

    /// <summary>
    /// Get video list json.
    /// </summary> 
	public static string GetStoreVideoListJson(){
		// Six objects, each with the same 14 keys that JsonHelper.GetListFromVideoJson reads, and
		// every value is a JSON string, so each ToString call there yields the plain text. All six
		// share id 999 and status DOWNLOAD_INIT, and five of them share one name, so any code
		// keyed on id or name sees duplicates. Slashes are written as the JSON escape \/, which a
		// JSON parser reads back as a plain slash.
		return "[{\"createTime\":\"2016-03-15 17:03:49.000\",\"status\":\"DOWNLOAD_INIT\",\"state\":\"2\",\"contentType\":\"3\",\"downUrl\":\"http:\\/\\/video.obronor.com\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"resourceType\":\"20\",\"fileSize\":\"93413779\",\"id\":\"999\",\"iconPath\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"description\":\"好冷好冷好健康\",\"name\":\"奔跑吧，光猪！\",\"path\":\"\\/storage\\/emulated\\/0\\/obronor\\/downloaded\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"poster\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"liveUrl\":\"http:\\/\\/video.obronor.com\\/hls\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4.m3u8\"},{\"createTime\":\"2016-03-15 17:03:49.000\",\"status\":\"DOWNLOAD_INIT\",\"state\":\"2\",\"contentType\":\"3\",\"downUrl\":\"http:\\/\\/video.obronor.com\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"resourceType\":\"20\",\"fileSize\":\"93413779\",\"id\":\"999\",\"iconPath\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"description\":\"好冷好冷好健康\",\"name\":\"666666！\",\"path\":\"\\/storage\\/emulated\\/0\\/obronor\\/downloaded\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"poster\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"liveUrl\":\"http:\\/\\/video.obronor.com\\/hls\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4.m3u8\"},{\"createTime\":\"2016-03-15 17:03:49.000\",\"status\":\"DOWNLOAD_INIT\",\"state\":\"2\",\"contentType\":\"3\",\"downUrl\":\"http:\\/\\/video.obronor.com\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"resourceType\":\"20\",\"fileSize\":\"93413779\",\"id\":\"999\",\"iconPath\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"description\":\"好冷好冷好健康\",\"name\":\"奔跑吧，光猪！\",\"path\":\"\\/storage\\/emulated\\/0\\/obronor\\/downloaded\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"poster\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"liveUrl\":\"http:\\/\\/video.obronor.com\\/hls\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4.m3u8\"},{\"createTime\":\"2016-03-15 17:03:49.000\",\"status\":\"DOWNLOAD_INIT\",\"state\":\"2\",\"contentType\":\"3\",\"downUrl\":\"http:\\/\\/video.obronor.com\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"resourceType\":\"20\",\"fileSize\":\"93413779\",\"id\":\"999\",\"iconPath\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"description\":\"好冷好冷好健康\",\"name\":\"奔跑吧，光猪！\",\"path\":\"\\/storage\\/emulated\\/0\\/obronor\\/downloaded\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"poster\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"liveUrl\":\"http:\\/\\/video.obronor.com\\/hls\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4.m3u8\"},{\"createTime\":\"2016-03-15 17:03:49.000\",\"status\":\"DOWNLOAD_INIT\",\"state\":\"2\",\"contentType\":\"3\",\"downUrl\":\"http:\\/\\/video.obronor.com\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"resourceType\":\"20\",\"fileSize\":\"93413779\",\"id\":\"999\",\"iconPath\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"description\":\"好冷好冷好健康\",\"name\":\"奔跑吧，光猪！\",\"path\":\"\\/storage\\/emulated\\/0\\/obronor\\/downloaded\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"poster\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"liveUrl\":\"http:\\/\\/video.obronor.com\\/hls\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4.m3u8\"},{\"createTime\":\"2016-03-15 17:03:49.000\",\"status\":\"DOWNLOAD_INIT\",\"state\":\"2\",\"contentType\":\"3\",\"downUrl\":\"http:\\/\\/video.obronor.com\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"resourceType\":\"20\",\"fileSize\":\"93413779\",\"id\":\"999\",\"iconPath\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"description\":\"好冷好冷好健康\",\"name\":\"奔跑吧，光猪！\",\"path\":\"\\/storage\\/emulated\\/0\\/obronor\\/downloaded\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4\",\"poster\":\"/Users/sampleuser/Desktop/3.pic_hd.jpg\",\"liveUrl\":\"http:\\/\\/video.obronor.com\\/hls\\/2016\\/03\\/15\\/VvVqfZSPOweFWL9HVA5pWXQg.mp4.m3u8\"}]";
	}

	public static string GetStoreAppListJson(){
		// An empty string holds no array, so GetListFromAppJson either catches a parse error or
		// skips non-array input, and yields an empty list either way.
		return "";
	}

}
