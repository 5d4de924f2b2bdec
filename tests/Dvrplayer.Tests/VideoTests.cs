using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class VideoTests
{
    [Fact]
    public void Probe()
    {
        Host.Reset();
        Host.Answer("getJumpInfo", "true,,36,false,,7");
        Host.Answer("getMediaSize", "1920,1080");
        Host.Answer("getDuration", "600000");
        Host.Answer("getCurrentPosition", "60000");
        Host.Answer("getMaxVolume", "15");
        Host.Answer("getCurrentVolume", "7");
        Host.Answer("getScreenBrightness", "128");
        Boot.Start(false);
        Host.SendMessage("APP_TO_UNITY(Clone)", "noticeVideoDetailInfo", "{\"code\":\"0\",\"result\":{\"resourceType\":\"36\",\"name\":\"Sea\",\"status\":\"ONLINE\",\"path\":\"\",\"liveUrl\":\"http://127.0.0.1/sea.mp4\",\"relatedList\":\"\",\"height\":\"1080\",\"width\":\"1920\",\"iconUrl\":\"\",\"poster\":\"\",\"description\":\"\",\"downUrl\":\"\",\"fileSize\":\"0\",\"quality\":\"HD\"}}");
        Host.Frames(3);
        Thread.Sleep(1500);
        Host.Frames(3);
        Host.Show();
    }
}
