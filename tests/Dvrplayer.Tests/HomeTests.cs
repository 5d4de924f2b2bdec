/*
 * Drives the home page the way the Android app would. It sends JSON replies to APP_TO_UNITY(Clone)
 * and checks the calls recorded in Host.AndroidCalls and the texts under HomePagePanel(Clone). The
 * helpers build those replies: Q turns single quotes into double quotes, Str encodes JSON text as
 * a JSON string value, and Reply wraps a result with its code and runs frames. Most tests start
 * from Boot.Start; a few reset the host and boot a headset or an Android phone rig instead.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Adapter.Engine;
using Xunit;

/// <summary>
/// The home page (MainPageState): requests to the Android app, its replies filling the grid, tabs,
/// paging, item clicks, the progress poll, the exit countdown, distortion, warning and welcome.
/// </summary>
[Collection("Engine")]
public class HomeTests
{
    /// <summary>
    /// Name of the object that receives the app's replies; Reply sends every message to it.
    /// </summary>
    const string App = "APP_TO_UNITY(Clone)";
    const string Panel = "HomePagePanel(Clone)/";

    static string Q(string s)
    {
        // Lets test JSON use single quotes inside C# strings: {'a':'b'} becomes {"a":"b"}. Values
        // therefore cannot hold an apostrophe.
        return s.Replace('\'', '"');
    }

    // JSON text as a JSON string value: the app double-encodes the rows of the home reply.
    static string Str(string json)
    {
        // Example: [{'n':'x'}] becomes "[{\"n\":\"x\"}]" with its outer quotes, ready to sit as
        // the value of rows.
        return "\"" + Q(json).Replace("\"", "\\\"") + "\"";
    }

    static void Reply(string method, string result, int code = 0)
    {
        // Reply("noticeGameInfoSize", "1") sends {"code":0,"result":1}; any other code marks a
        // failed reply. Three frames then run before the caller asserts.
        Host.SendMessage(App, method, "{\"code\":" + code + ",\"result\":" + Q(result) + "}");
        Host.Frames(3);
    }

    static string TextOf(string path)
    {
        return GameObject.Find(Panel + path).GetComponent<Text>().text;
    }

    static bool Called(string call)
    {
        // Matches a recorded call by its end after the dot, so the arguments must match exactly:
        // "callDataTypeResources(2, 0, 15)" does not match a call with offset 30.
        return Host.AndroidCalls.Exists(c => c.EndsWith("." + call));
    }

    static void NoException()
    {
        // Fails if the host logged any exception while the replies were handled.
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("[exception]"));
    }

    static void HomeReply()
    {
        // One local video, one downloaded game and three recommendations: a plain item (turnId
        // 31), a topic (turnId 32) and an item with rtType 2 (turnId 33).
        string local = Str("[{'name':'Local1','iconUrl':'u','filePath':'/v/l1.mp4','duration':'60','resourceType':'18'}]");
        string games = Str("[{'name':'Game1','iconUrl':'u','filePath':'','packageName':'com.g1'}]");
        string recs = Str("[{'name':'Rec1','iconUrl':'u','filePath':'','isTopic':'0','rtType':'1','turnId':'31'},"
            + "{'name':'Topic1','iconUrl':'u','filePath':'','isTopic':'1','rtType':'1','turnId':'32'},"
            + "{'name':'Game2','iconUrl':'u','filePath':'','isTopic':'0','rtType':'2','turnId':'33'}]");
        Reply("noticHomeInfo", "[{'homeInfoType':'localVideo','rows':" + local + "},{'homeInfoType':'downloadedGame','rows':"
            + games + "},{'homeInfoType':'homeInfo','rows':" + recs + "}]");
    }

    static void Escape()
    {
        // Press, frame, release, frame: each call is one full press, so two calls count as two
        // separate Escapes.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Host.Release(KeyCode.Escape);
        Host.Frame();
    }

    // Hovers the slot (showing its buttons), clicks its button and looks away from the slot.
    static void ClickItem(int slot, string button)
    {
        GameObject item = GameObject.Find(Panel + "MainPanel/Item" + slot);
        Host.Enter(item.transform.Find("BackGround").gameObject);
        Assert.True(item.transform.Find(button).gameObject.activeSelf);
        Host.Click(item.transform.Find(button).gameObject);
        Host.Frames(2);
        Host.Exit(item);
    }

    [Fact]
    public void HomeInfoFillsSlotsAndThumbnails()
    {
        Boot.Start();
        Assert.True(Called("callHomeInfo()"));
        // A failed reply (code 1) only shows the warning.
        Reply("noticHomeInfo", "null", 1);
        HomeReply();
        // Slots fill in this order: local videos, then recommendations, then downloaded games. The
        // sixth slot stays empty because only five items came.
        Assert.Equal("Local1", TextOf("TextCanvas/MovieName/Item1"));
        Assert.Equal("Rec1", TextOf("TextCanvas/MovieName/Item2"));
        Assert.Equal("Topic1", TextOf("TextCanvas/MovieName/Item3"));
        Assert.Equal("Game2", TextOf("TextCanvas/MovieName/Item4"));
        Assert.Equal("Game1", TextOf("TextCanvas/MovieName/Item5"));
        Assert.Equal("", TextOf("TextCanvas/MovieName/Item6"));
        // Thumbnails are requested per item by onlyId; 101 and 303 are the ids that the replies
        // below answer.
        Assert.Contains(Host.AndroidCalls, c => c.Contains("callLocalVodeoThumbs([{\"onlyId\":101,\"filePath\":\"/v/l1.mp4\"}])"));
        Assert.Contains(Host.AndroidCalls, c => c.Contains("callResourceImage(") && c.Contains("\"onlyId\":303"));

        string image = Path.Combine(Host.PersistentDataPath, "thumb.png");
        File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
        Reply("noticeLocalVideoThumbs", "{'onlyId':101,'iconPath':'" + image + "'}");
        Reply("noticeResourceImage", "{'typeId':2,'onlyId':303,'iconPath':'" + image + "'}");
        Assert.NotNull(GameObject.Find(Panel + "Pics/Item1").GetComponent<Image>().sprite);
        Assert.NotNull(GameObject.Find(Panel + "Pics/Item2").GetComponent<Image>().sprite);
        // Only the two items whose ids got a reply have sprites; the third slot's picture stays
        // unset.
        Assert.Null(GameObject.Find(Panel + "Pics/Item3").GetComponent<Image>().sprite);
        NoException();
    }

    /// <summary>
    /// Each row gives the toggles to click (comma-separated, clicked in order), then the size
    /// request, size reply, page request, page reply and its rows.
    /// </summary>
    [Theory]
    [InlineData("SelcBtns/Video", "callDataTypeSize(2)", "noticeDataTypeSize", "callDataTypeResources(2, 0, 1)", "noticeDataTypeResources",
        "['duration:60;resourceId:9;onlyId:1;status:DOWNLOAD_INIT;filePath:/v/x.mp4;resourceType:33;name:Clip;iconUrl:u;typeId:2']")]
    [InlineData("SelcBtns/Game", "callGameInfoSize()", "noticeGameInfoSize", "callGameInfo(0, 1)", "noticeGameInfo",
        "[{'name':'Clip','iconPath':'u','id':'9','resourceType':'103','packageName':'p','status':'DOWNLOAD_INIT','downUrl':'d'}]")]
    [InlineData("SelcBtns/Download", "callLocalVideoSize()", "noticeLocalVideoSize", "callLocalVideoInfo(0, 1)", "noticeLocalVideoInfo",
        "[{'id':'9','title':'Clip','path':'/v/x.mp4','resourceType':'18','duration':'60'}]")]
    [InlineData("SelcBtns/Download,DownLoads/hasDownGame", "callDownloadedGameInfoSize()", "noticeDownloadedGameInfoSize", "callDownloadGameInfo(0, 1)",
        "noticeDownloadedGameInfo", "[{'name':'Clip','iconUrl':'u','resourceId':'9','type':'103','packageName':'p','filePath':'/g','status':'DOWNLOAD_INSTALLED','downUrl':'d'}]")]
    [InlineData("SelcBtns/Download,DownLoads/hasDownVideo", "callDownloadedVideoSize()", "noticeDownloadedVideoSize", "callDownloadedVedioInfo(0, 1)",
        "noticeDownloadedVideoInfo", "[{'name':'Clip','iconUrl':'u','resourceId':'9','filePath':'/v','type':'18','status':'DOWNLOAD_FINISH'}]")]
    public void TabAsksSizeAndPageAndFillsGrid(string clicks, string sizeCall, string sizeReply, string pageCall, string pageReply, string rows)
    {
        Boot.Start();
        foreach (string path in clicks.Split(','))
        {
            Host.Click(Panel + path);
            Host.Frames(2);
        }
        Assert.True(Called(sizeCall));
        // Each request first gets a failed reply; the good reply after it must still be handled
        // and nothing may throw.
        Reply(sizeReply, "null", 1);
        Reply(sizeReply, "1");
        // With a total of 1 the first page asks offset 0 and count 1, the smaller of the total and
        // the page size.
        Assert.True(Called(pageCall));
        Reply(pageReply, "null", 1);
        Reply(pageReply, rows);
        Assert.Equal("Clip", TextOf("TextCanvas/MovieName/Item1"));
        NoException();
    }

    [Fact]
    public void PagingAsksOffsetAndRedrawsPager()
    {
        // On the headset, whose touch pad swipes also page.
        Host.Reset();
        Boot.Headset();
        Host.Click(Panel + "SelcBtns/Video");
        Reply("noticeDataTypeSize", "200");
        // 200 items at 15 a page: the first page asks offset 0 and count 15.
        Assert.True(Called("callDataTypeResources(2, 0, 15)"));
        // Page 3 starts at offset 2 × 15 = 30; B_Front2 then moves one page on to 45, and B_Next2
        // moves back to 30.
        Host.Click(Panel + "Page2/PageNums/Page3");
        Assert.True(Called("callDataTypeResources(2, 30, 15)"));
        Host.Click(Panel + "Page2/B_Front2");
        Assert.True(Called("callDataTypeResources(2, 45, 15)"));
        Host.Click(Panel + "Page2/B_Next2");
        Assert.Equal(2, Host.AndroidCalls.FindAll(c => c.EndsWith("callDataTypeResources(2, 30, 15)")).Count);
        // Touch type 1 pages from 30 to 45 and type 2 pages from 45 back to 30, seen in the rising
        // count of each call.
        Host.SendMessage("TorbenixEventModule", "onTouchMove", "{\"touch_event_type\":1}");
        Host.Frames(2);
        Assert.Equal(2, Host.AndroidCalls.FindAll(c => c.EndsWith("callDataTypeResources(2, 45, 15)")).Count);
        Host.SendMessage("TorbenixEventModule", "onTouchMove", "{\"touch_event_type\":2}");
        Host.Frames(2);
        Assert.Equal(3, Host.AndroidCalls.FindAll(c => c.EndsWith("callDataTypeResources(2, 30, 15)")).Count);

        // Page 10 is offset 9 × 15 = 135. The labels then shift so that the first reads 4 and the
        // tenth reads 13, and Page11 sits where Page7 is.
        Host.Click(Panel + "Page2/PageNums/Page10");
        Assert.True(Called("callDataTypeResources(2, 135, 15)"));
        Assert.Equal("4", TextOf("TextCanvas/PageName/Page1"));
        Assert.Equal("13", TextOf("TextCanvas/PageName/Page10"));
        Assert.Equal(GameObject.Find(Panel + "Page2/PageNums/Page7").transform.position, GameObject.Find(Panel + "Page2/PageNums/Page11").transform.position);

        // A new controller told of an empty category asks for no page.
        BaseIContorller empty = new IIIContorller(3, Boot.State);
        empty.ApplyInfo();
        empty.Init(0, 15);
        Assert.DoesNotContain(Host.AndroidCalls, c => c.Contains(".callDataTypeResources(3,"));
    }

    [Fact]
    public void ClickingItemsOpensThem()
    {
        Boot.Start();
        HomeReply();
        // Slot 3 holds Topic1 (turnId 32): its B_Kind asks for the size of that topic's list, and
        // a size of 20 gets the first 15 items.
        ClickItem(3, "B_Kind");
        Assert.True(Called("callVideoListByMarkSize(32)"));
        Reply("noticeVideoListMarkSize", "20");
        Assert.True(Called("callVideoListByMark(32, 0, 15)"));
        Assert.NotNull(GameObject.Find(Panel + "Page2/PageNums"));

        // A game topic's installed game starts its app.
        GameObject home = GameObject.Find(Panel + "SelcBtns/Home");
        Host.Click(home);
        // A fresh home reply with a topic whose rtType is 2 (turnId 34), which leads to the
        // game-list requests instead.
        Reply("noticHomeInfo", "[{'homeInfoType':'homeInfo','rows':" + Str("[{'name':'Rec1','iconUrl':'u','filePath':'','isTopic':'0','rtType':'1','turnId':'31'},{'name':'Games','iconUrl':'u','filePath':'','isTopic':'1','rtType':'2','turnId':'34'}]") + "}]");
        ClickItem(2, "B_Kind");
        Assert.True(Called("callGameListByMarkSize(34)"));
        Reply("noticeGameListMarkSize", "1");
        Assert.True(Called("callGameListByMark(34, 0, 1)"));
        Reply("noticeGameListMark", "[{'name':'Blocks','iconUrl':'u','resourceId':'7','status':'DOWNLOAD_INSTALLED','packageName':'org.sample.blockdrop'}]");
        // An item whose status is DOWNLOAD_INSTALLED starts its app by packageName.
        ClickItem(1, "B_Icon");
        Assert.True(Called("startApp(org.sample.blockdrop)"));

        Host.Click(home);
        HomeReply();
        ClickItem(5, "B_Icon");
        Assert.True(Called("startApp(com.g1)"));
        // Slot 4 is Game2, which is not downloaded. A countdown starts at 5 and reads 4 after 1.05
        // s; about 5 s in, the app store opens and the panel is gone.
        ClickItem(4, "B_Icon");
        Host.Wait(1.05f);
        Assert.Equal("Opening the app store in 4S", TextOf("OpenGamePanel/tota"));
        Assert.False(Called("startToAppStore(currentActivity)"));
        Host.Wait(4.1f);
        Assert.True(Called("startToAppStore(currentActivity)"));
        Assert.Null(GameObject.Find(Panel + "OpenGamePanel"));
        // Slot 1 is Local1: playing it switches to VideoState and hands over its file path.
        ClickItem(1, "B_Play");
        Assert.IsType<VideoState>(Boot.State);
        Assert.Equal("/v/l1.mp4", DataInterchange.Instance.LocalfilePath);
    }

    // Plays the first video of page 3 of the 3D tab, then goes back home with Escape.
    static void PlayFromPageThreeAndBack()
    {
        Boot.Start();
        Host.Click(Panel + "SelcBtns/Video");
        Reply("noticeDataTypeSize", "40");
        // 40 items: page 3 starts at offset 30 and holds the last 10.
        Host.Click(Panel + "Page2/PageNums/Page3");
        Reply("noticeDataTypeResources", "['duration:60;resourceId:9;onlyId:1;status:DOWNLOAD_INIT;filePath:/v/x.mp4;resourceType:33;name:Clip;iconUrl:u;typeId:2']");
        ClickItem(1, "B_Play");
        Assert.IsType<VideoState>(Boot.State);
        Assert.Equal(9, DataInterchange.Instance.resourceid);
        Assert.True(Called("callVideoDetailInfo(9)"));

        // Cleared so that the check below sees only the calls made after returning home.
        Host.AndroidCalls.Clear();
        Escape();
        Assert.IsType<MainPageState>(Boot.State);
        Assert.True(GameObject.Find(Panel + "SelcBtns/Video").GetComponent<Toggle>().isOn);
        Assert.True(Called("callDataTypeSize(2)"));
    }

    [Fact]
    public void VideoGoesToPlayerAndReturnRestoresTabAndPage()
    {
        PlayFromPageThreeAndBack();
        Reply("noticeDataTypeSize", "40");
        // Page 3 is restored: offset 30, count 40 − 30 = 10.
        Assert.True(Called("callDataTypeResources(2, 30, 10)"));
    }

    [Fact]
    public void RestoredPagePastShrunkListFallsBackToFirst()
    {
        PlayFromPageThreeAndBack();
        Reply("noticeDataTypeSize", "20");
        // The list shrank to 20, so offset 30 is past its end and the first page (0, 15) is asked
        // for instead.
        Assert.True(Called("callDataTypeResources(2, 0, 15)"));
    }

    [Fact]
    public void LateHomeReplyOnOtherTabIsIgnored()
    {
        Boot.Start();
        Host.Click(Panel + "SelcBtns/Video");
        HomeReply();
        // The Home tab's reply arrives after the switch to Video, so no grid is drawn and no
        // thumbnails are requested.
        Assert.Null(GameObject.Find(Panel + "MainPanel"));
        Assert.DoesNotContain(Host.AndroidCalls, c => c.Contains(".callLocalVodeoThumbs("));
    }

    [Fact]
    public void ProgressPollOnGameTabSetsSpeed()
    {
        Boot.Start();
        Host.Click(Panel + "SelcBtns/Video");
        Host.AndroidCalls.Clear();
        // On the Video tab, 2.5 s pass without a progress poll.
        Host.Wait(2.5f);
        Assert.False(Called("callDownloadItemProgress()"));

        Host.Click(Panel + "SelcBtns/Game");
        Reply("noticeGameInfoSize", "1");
        Reply("noticeGameInfo", "[{'name':'G','iconPath':'u','id':'77','resourceType':'103','packageName':'p','status':'DOWNLOAD_RUNNING','downUrl':'d'}]");
        // With a running download on the Game tab, a poll comes within 2.1 s.
        Host.Wait(2.1f);
        Assert.True(Called("callDownloadItemProgress()"));
        // A downLength of 50 out of a totalSize of 200 shows as 25% in that item's slot.
        Reply("noticeDownloadingItemInfo", "[{'id':77,'totalSize':200,'downLength':50,'speed':10}]");
        Assert.Equal("25%", TextOf("TextCanvas/Moviespeed/Item1"));
    }

    [Fact]
    public void EscapeTwiceCountsDownAndFinishes()
    {
        Boot.Start();
        Escape();
        Escape();
        // The second Escape opens a countdown at 5 s; 2.05 s later it reads 3s.
        Assert.Equal("Exiting in 5s, press Back again to cancel", TextOf("OpenGamePanel/tota"));
        Host.Wait(2.05f);
        Assert.Equal("Exiting in 3s, press Back again to cancel", TextOf("OpenGamePanel/tota"));
        Assert.False(Called("finishUnity(currentActivity)"));
        // 3.1 s more makes 5.15 s in all, and only then is finishUnity called.
        Host.Wait(3.1f);
        Assert.True(Called("finishUnity(currentActivity)"));
    }

    [Fact]
    public void EscapesMoreThanOneAndAHalfSecondsApartDoNotCountDown()
    {
        Boot.Start();
        Escape();
        // The second Escape comes 1.6 s after the first, past the 1.5 s window, so no countdown
        // opens.
        Host.Wait(1.6f);
        Escape();
        Assert.Null(GameObject.Find(Panel + "OpenGamePanel"));
    }

    [Fact]
    public void BackButtonThenEscapeCancelsCountdown()
    {
        Boot.Start();
        // A single click on the Back button opens the countdown.
        Host.Click(Panel + "SelcBtns/Back");
        Assert.NotNull(GameObject.Find(Panel + "OpenGamePanel/tota"));
        Escape();
        Assert.Null(GameObject.Find(Panel + "OpenGamePanel"));
        // Six seconds, more than the countdown's five, pass without finishUnity being called.
        Host.Wait(6f);
        Assert.False(Called("finishUnity(currentActivity)"));
    }

    [Fact]
    public void DistortionButtonFlipsSavesAndSetsSdk()
    {
        // On an Android phone's rig, whose eyes draw into the SDK's textures while correction is on.
        Host.Reset();
        Boot.Android();
        // With correction on, the left eye draws into the SDK's first stereo texture.
        Camera eye = AppstoreVRManager.Instance.GetCurManager().transform.Find("Head/TorbenixCamera/LeftCamera").GetComponent<Camera>();
        Assert.Same(TORBENIX.Engine.TorbenixManager.SDK.StereoScreen[0], eye.targetTexture);
        Host.Click(Panel + "SelcBtns/NoDistortion");
        Host.Frame();
        // A default of -1 tells an unset key apart from a saved 0.
        Assert.Equal(0, PlayerPrefs.GetInt("distortion", -1));
        // GameObject.Find skips inactive objects, so null here means the button was hidden.
        Assert.Null(GameObject.Find(Panel + "SelcBtns/NoDistortion"));
        // The phone rig is the active SDK.
        Assert.Equal(AdapterManager.DistortionCorrectionMethod.DistortionCorrectionMethod_NONE, AdapterManager.SDK.DistortionCorrection);
        // Turning correction off also takes the eye off the texture; AntiDistortion below undoes
        // each of these changes.
        Assert.Null(eye.targetTexture);
        Host.Click(Panel + "SelcBtns/AntiDistortion");
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("distortion", -1));
        Assert.NotNull(GameObject.Find(Panel + "SelcBtns/NoDistortion"));
        Assert.NotNull(eye.targetTexture);
    }

    [Fact]
    public void FailedReplyShowsWarningForFiveSeconds()
    {
        Boot.Start();
        Reply("noticeDownloadingItemInfo", "null", 1);
        Assert.NotNull(GameObject.Find("Warning(Clone)"));
        Host.Wait(5.1f);
        Assert.Null(GameObject.Find("Warning(Clone)"));
    }

    [Fact]
    public void WelcomePlaysOnceInChinese()
    {
        Host.Reset();
        // The host answers the getLocalLanguage call with zh, the language in which the welcome
        // plays.
        Host.Answer("getLocalLanguage", "zh");
        Boot.Start(false);
        AudioSource audio = GameObject.Find("HomePagePanel(Clone)").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        Assert.StartsWith("welcome_", audio.clip.name);
        // The welcome pref is set to 1 once the welcome has played; the second boot, with it
        // already at 1, adds no AudioSource.
        Assert.Equal(1, PlayerPrefs.GetInt("welcome", 0));

        Host.Reset();
        Host.Answer("getLocalLanguage", "zh");
        PlayerPrefs.SetInt("welcome", 1);
        Boot.Start(false);
        Assert.Null(GameObject.Find("HomePagePanel(Clone)").GetComponent<AudioSource>());
    }
}
