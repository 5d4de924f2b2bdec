using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Data helpers, timers and effects: the JSON replies, play data, time text, checksum, versions,
/// interpolation, log filter, timers, tasks, page caches, item images, the menu popup, the fade and
/// the saved settings.
/// </summary>
[Collection("Engine")]
public class DataTests
{
    /// <summary>
    /// Keys for the video and app list rows; each holds its own name as its value, so "poster"
    /// reads back as "poster".
    /// </summary>
    const string Base = "iconPath,description,resourceType,downUrl,status,state,id,name,fileSize,createTime,path,poster";
    /// <summary>
    /// Keys of a download row; "Path" has a capital P, the spelling the download parser reads, as
    /// the small-letter check below shows.
    /// </summary>
    const string Download = "id,name,icon,Path,packageName,downloadSize,fileSize,url,title,signutres";
    /// <summary>
    /// Keys of a detail payload; resourceType, monkeyExtraData and invalidCount carry raw JSON
    /// values instead of their names.
    /// </summary>
    const string Info = "duration,poster,length,resourceType=18,sourceUrlLive,sourceUrl,monkeyExtraData=[],invalidCount=1";

    // A JSON object whose keys each hold their own name, except key=value (raw JSON, ' for ").
    static string Row(string keys, string more = "")
    {
        List<string> parts = new List<string>();
        foreach (string k in keys.Split(','))
        {
            string[] kv = k.Split('=');
            // A plain key becomes "key":"key"; key=value keeps the value as raw JSON, and only the
            // text before a second '=' is used. For example, Row("id,duration=60") gives
            // {"id":"id","duration":60}.
            parts.Add("'" + kv[0] + "':" + (kv.Length > 1 ? kv[1] : "'" + kv[0] + "'"));
        }
        // The extra text goes inside the closing brace. Every single quote, in keys, values and
        // extra alike, becomes a double quote, so callers write JSON with ' and need no escaping.
        return ("{" + string.Join(",", parts.ToArray()) + more + "}").Replace('\'', '"');
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Adds one to steps[0] before each of its n yields. The count lives in an array because an
    /// iterator cannot take a ref parameter, and the test reads it from outside.
    /// </summary>
    static IEnumerator Count(int[] steps, int n)
    {
        for (int i = 0; i < n; i++)
        {
            steps[0]++;
            yield return null;
        }
    }

    [Fact]
    public void ListParsersReadTheDocumentedKeysAndStopAtAMissingOne()
    {
        Host.Reset();
        // The first row gives liveUrl as the number 5, and it reads back as the string "5". The
        // second row lacks liveUrl, so the parser stops there and returns one video.
        List<VideoData> videos = JsonHelper.GetListFromVideoJson("[" + Row(Base + ",contentType,liveUrl=5") + "," + Row(Base + ",contentType") + "]");
        Assert.Single(videos);
        Assert.Equal("5", videos[0].liveUrl);
        Assert.Equal("poster", videos[0].poster);
        // A reply that is an object rather than a list gives an empty list, not an error.
        Assert.Empty(JsonHelper.GetListFromVideoJson("{}"));

        List<AppInfo> apps = JsonHelper.GetListFromAppJson("[" + Row(Base + ",packageName,updateTime,versionCode,versionName=1.2") + "]");
        Assert.Equal("1.2", apps[0].versionName);

        // Four rows: 1 is a finished 18, 2 an installed 103 given as a number, 3 a finished 103,
        // and 4 a 103 still at DOWNLOAD_INIT.
        string table = "[" + Row(Download + ",id=1,status='DOWNLOAD_FINISH',resourceType='18'") + "," + Row(Download + ",id=2,status='DOWNLOAD_INSTALLED',resourceType=103")
            + "," + Row(Download + ",id=3,status='DOWNLOAD_FINISH',resourceType='103'") + "," + Row(Download + ",id=4,status='DOWNLOAD_INIT',resourceType='103'") + "]";
        Assert.Equal("Path", JsonHelper.GetListFromDownloadJson(table)[0].path);
        // VIDEO3D keeps the finished rows 1 and 3, and LOCALVIDEO keeps none. The app list keeps
        // every 103 row (2, 3 and 4), and only 2 counts as installed.
        Assert.Equal(new[] { "1", "3" }, JsonHelper.GetDownloadInfoListFromDownloadJson(table, VideoPlanListDataType.VIDEO3D).ConvertAll(d => d.id));
        Assert.Empty(JsonHelper.GetDownloadInfoListFromDownloadJson(table, VideoPlanListDataType.LOCALVIDEO));
        Assert.Equal(new[] { "2", "3", "4" }, JsonHelper.GetDownloadAppInfoListFromDownloadJson(table).ConvertAll(d => d.id));
        Assert.Equal("2", JsonHelper.GetInstallDownloadAppListFromDownloadJson(table)[0].id);
        // "path" in small letters is not the table's key.
        Assert.Empty(JsonHelper.GetListFromDownloadJson("[" + Row(Download.Replace("Path", "path") + ",status,resourceType") + "]"));

        // The title keeps its spaces, and the number 60 reads back as the string "60".
        List<LocalVideo> local = JsonHelper.GetListFromLocalJson("[" + Row("id,title=' A ',iconPath,path,size,duration=60") + "]");
        Assert.Equal(" A ", local[0].LocTitle);
        Assert.Equal("60", local[0].TimeDuration);

        // Id 2 appears twice, with speeds 7 and 8, and GetStatusInfo returns the first match,
        // speed 7. An unknown id gives null, and so does text that is not JSON, rather than
        // throwing.
        string status = "[" + Row("id=1,url,speed=9,downLength,totalSize") + "," + Row("id=2,url,speed=7,downLength,totalSize") + "," + Row("id=2,url,speed=8,downLength,totalSize") + "]";
        Assert.Equal(3, JsonHelper.GetListFromDownloadStatusJson(status).Count);
        Assert.Equal("7", JsonHelper.GetStatusInfo(status, "2").DLSpeed);
        Assert.Null(JsonHelper.GetStatusInfo(status, "5"));
        Assert.Null(JsonHelper.GetStatusInfo("oops", "1"));
    }

    [Fact]
    public void VideoInfoBuildsCurrentFromTopAndStacksTheRecList()
    {
        Host.Reset();
        // rec starts with one placeholder, which does not survive the call: afterwards the stack
        // holds only the three recList items.
        VideosData cur = null;
        Stack<VideosData> rec = new Stack<VideosData>();
        rec.Push(new VideosData(0));
        string list = ",'recList':[" + Row(Info + ",type=3,state=0,title,resourceId=8") + "," + Row(Info + ",type=3,state=1,title,resourceId=9")
            + "," + Row(Info + ",type=7,state=1,title,resourceId=10") + "]";
        // The top item fills cur: type 1 gives OnlineVideo, state 5 gives
        // CONTENT_STATE_INVALIDATE, and resourceId '7', a string, parses to 7.
        JsonHelper.GetVideoInfo(Row("code='SUCCESS'", ",'data':" + Row(Info + ",type=1,state=5,title='T',resourceId='7'", list)), ref cur, ref rec);
        Assert.Equal(VideoTypes.OnlineVideo, cur._videoType);
        Assert.Equal(VideoStateTypes.CONTENT_STATE_INVALIDATE, cur._type);
        Assert.Equal("T", cur.videoName);
        Assert.Equal(7, cur.resoureID);
        // The recList items are pushed in order 8, 9, 10, so 10 is on top. Its type 7 gives None,
        // while type 3 (item 9) gives LocalVideo.
        Assert.Equal(VideoTypes.None, rec.Peek()._videoType);
        Assert.Equal(new[] { 10, 9, 8 }, Array.ConvertAll(rec.ToArray(), v => v.resoureID));
        Assert.Equal(VideoTypes.LocalVideo, rec.ToArray()[1]._videoType);

        // Another code, or an empty recList, leaves both untouched; a missing key throws.
        VideosData first = cur;
        // A code other than SUCCESS returns without touching cur or rec. SUCCESS with an empty
        // recList also leaves cur and the three-item stack as they were.
        JsonHelper.GetVideoInfo(Row("code='FAIL'"), ref cur, ref rec);
        JsonHelper.GetVideoInfo(Row("code='SUCCESS'", ",'data':" + Row(Info + ",type=3,state=1,title,resourceId=2", ",'recList':[]")), ref cur, ref rec);
        Assert.Same(first, cur);
        Assert.Equal(3, rec.Count);
        // This data has no title or resourceId, so reading them throws KeyNotFoundException out of
        // GetVideoInfo.
        Assert.Throws<KeyNotFoundException>(() => JsonHelper.GetVideoInfo(Row("code='SUCCESS'", ",'data':" + Row(Info + ",type=1,state=1")), ref cur, ref rec));
    }

    [Fact]
    public void DetailAndRelatedRepliesSetPlayPathTypeAndLocalFile()
    {
        Boot.Start();
        string result = "resourceType='33',name='N',height,width,iconUrl,poster,description,downUrl,fileSize,quality,path='/v/a.mp4',liveUrl='http://127.0.0.1/a.m3u8'";
        VideosData vd = VideosDataHelper.CreateVideosData(Row("code=0", ",'result':" + Row(result + ",status='DOWNLOAD_FINISH'", ",'relatedList':'[{\\'id\\':{\\'value\\':5}}]'")));
        Assert.Equal("file:///v/a.mp4", DataInterchange.Instance.PlayPath);
        Assert.Equal(VideoTypes.Video3D_Up_Down, DataInterchange.Instance.type);
        Assert.Equal(new[] { "5" }, vd.recommend.ToArray());
        Assert.Equal(VideoStateTypes.Downloaded, vd._type);
        Assert.Equal("N", vd.videoName);

        // Code '0' as a string also succeeds. With resourceType 65 and DOWNLOAD_INIT, the play
        // path is the liveUrl, and a null relatedList gives an empty recommend list.
        vd = VideosDataHelper.CreateVideosData(Row("code='0'", ",'result':" + Row(result.Replace("'33'", "65") + ",status='DOWNLOAD_INIT'", ",'relatedList':null")));
        Assert.Equal("http://127.0.0.1/a.m3u8", DataInterchange.Instance.PlayPath);
        Assert.Equal(VideoTypes.Video3D_Normal, vd._videoType);
        Assert.Empty(vd.recommend);
        // relatedList as a real JSON array is read the same way; code 1 yields null.
        vd = VideosDataHelper.CreateVideosData(Row("code=0", ",'result':" + Row(result + ",status='DOWNLOAD_FINISH'", ",'relatedList':[{'id':{'value':6}}]")));
        Assert.Equal(new[] { "6" }, vd.recommend.ToArray());
        Assert.Null(VideosDataHelper.CreateVideosData(Row("code=1")));

        // Resource codes and the types GetVideoType writes for them: 34 and 36 both give 3, and 49
        // gives 0, like 18.
        int[] codes = { 18, 17, 20, 34, 36, 33, 65, 49 };
        int[] types = { 0, 1, 2, 3, 3, 4, 5, 0 };
        for (int i = 0; i < codes.Length; i++)
        {
            int type = 0;
            VideosDataHelper.GetVideoType(codes[i], ref type);
            Assert.Equal(types[i], type);
        }
        // A local path without keywords is full theater, its code 49 as well.
        Assert.Equal(5, VideoTypeUtil.GetResourceMediaMode(VideoTypeUtil.GetResourceTypeFromPath("/v/a.mp4").ToString()));
        // GetResourceType maps each type back to one code, so 3 gives "36", not "34". Type 6, past
        // the table, leaves the ref argument at "x".
        string[] back = { "18", "17", "20", "36", "33", "65", "x" };
        for (int t = 0; t < back.Length; t++)
        {
            string code = "x";
            VideosDataHelper.GetResourceType(t, ref code);
            Assert.Equal(back[t], code);
        }

        // Code '1' as a string is success: the path is stored and resourceType '17' parses to 17.
        // Code 0 and code 'ok' both fail and leave the earlier path in place.
        Assert.True(VideosDataHelper.LocalVideoData(Row("code='1',filePath='/v/b.mp4',resourceType='17'")));
        Assert.Equal("/v/b.mp4", DataInterchange.Instance.LocalfilePath);
        Assert.Equal(17, DataInterchange.Instance.Lv_resourceType);
        Assert.False(VideosDataHelper.LocalVideoData(Row("code=0,filePath='/v/c.mp4',resourceType=18")));
        Assert.False(VideosDataHelper.LocalVideoData(Row("code='ok',filePath='/v/c.mp4',resourceType=18")));
        Assert.Equal("/v/b.mp4", DataInterchange.Instance.LocalfilePath);
    }

    [Fact]
    public void TimeTextIsHoursMinutesSecondsAndWholeSeconds()
    {
        Host.Reset();
        // 3725999 ms is 3725 whole seconds, 1 h 2 min 5 s, with the spare 999 ms dropped. Hours
        // are not capped, so 100 hours prints as "100:00:00", and a negative time prints as zero.
        Assert.Equal("01:02:05", TextTimeUtil.TransTime(3725999));
        Assert.Equal("00:01:00", TextTimeUtil.TransTime(60000));
        Assert.Equal("100:00:00", TextTimeUtil.TransTime(360000000));
        Assert.Equal("00:00:00", TextTimeUtil.TransTime(-5));
        // GetTime cuts to whole seconds but still counts in milliseconds: 3725999 becomes 3725000.
        Assert.Equal(3725000L, TextTimeUtil.GetTime(3725999));
        Assert.Equal(0L, TextTimeUtil.GetTime(0));
    }

    [Fact]
    public void Md5IsLowercaseHexOrNullOnFailure()
    {
        Host.Reset();
        // The expected string is the standard MD5 of "abc". Null input returns null and logs an
        // error instead of throwing.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.CalculateMD5(Encoding.ASCII.GetBytes("abc")));
        Assert.Null(MD5Helper.CalculateMD5(null));
        Assert.Contains("[error] CalculateMD5 Failed", Host.Logs);
    }

    [Fact]
    public void VersionsParseThreePartsAndOrderPartByPart()
    {
        Host.Reset();
        // Parts compare as numbers, so 1.10.0 is above 1.9.5 even though "10" sorts before "9" as
        // text. Equal versions are neither greater nor smaller.
        Version v = Version.FromString("1.10.0");
        Assert.True(v > Version.FromString("1.9.5"));
        Assert.True(Version.FromString("0.9.9") < v);
        Assert.False(Version.FromString("1.10.0") > v);
        Assert.False(Version.FromString("1.10.0") < v);
        // Two parts give 0.0.0, not null, while a part that is not a number, or the value 70000,
        // gives null.
        Assert.Equal("0.0.0", Version.FromString("1.2").ToString());
        Assert.Null(Version.FromString("1.2.x"));
        Assert.Null(Version.FromString("70000.0.0"));
    }

    [Fact]
    public void InterpolationsEaseAndRejectOutOfRangeT()
    {
        Host.Reset();
        // The value matches 3t² − 2t³ at t = 0.25: 3 × 0.0625 − 2 × 0.015625 = 0.15625. At t = 0.5
        // it is exactly half way, so the vector lands on 0.5.
        Assert.Equal(0.15625f, Interpolation.Smmotstep(0f, 1f, 0.25f), 5);
        Assert.Equal(new Vector3(0.5f, 0, 0), Interpolation.Smmotstep(Vector3.zero, Vector3.right, 0.5f));
        // The int overload gives 1 where the exact value is 1.5. A t outside 0..1 returns 0 for
        // floats and the zero matrix, logging one error each, hence the count of two.
        Assert.Equal(1, Interpolation.LinearInterpolation(0, 3, 0.5f));
        Assert.Equal(0f, Interpolation.LinearInterpolation(2f, 4f, 1.5f));
        Assert.Equal(Matrix4x4.zero, Interpolation.LinearInterpolation(new Matrix4x4(), new Matrix4x4(), -1f));
        Assert.Equal(2, Host.Logs.FindAll(l => l.StartsWith("[error] Interpolation.LinearInterpolation Failed")).Count);
        Vector3 a = Vector3.zero, b = Vector3.one, c = Vector3.up, d = Vector3.right;
        // Bezier ends on the fourth point at t = 1, Catmull-Rom starts on the second point at t =
        // 0, and Hermite gives its third argument at t = 1.
        Assert.Equal(d, Interpolation.BizierInterpolation(a, b, c, d, 1f));
        Assert.Equal(b, Interpolation.CutmulRomInterpolation(a, b, c, d, 0f));
        Assert.Equal(c, Interpolation.HermitInterpolation(a, b, c, d, 1f));
        // Half way between no turn and a 90° turn about y is 45°, which is 0.5 of 90.
        Assert.Equal(0.5f, Interpolation.LinearInterpolation(Quaternion.identity, Quaternion.Euler(0, 90, 0), 0.5f).eulerAngles.y / 90f, 3);
    }

    [Fact]
    public void LogDropsLinesBelowItsLevel()
    {
        Host.Reset();
        LogLevel old = Log.Level;
        try
        {
            // At information level, Trace is dropped and Infor is written bare. At warning level,
            // Infor is dropped, Warning gets a "[warning] " prefix and Fatal an "[error] " prefix.
            Log.Level = LogLevel.InformationLevel;
            Log.Trace("t");
            Log.Infor("i");
            Log.Level = LogLevel.WarningLevel;
            Log.Infor("dropped");
            Log.Warning("w");
            Log.Fatal("f");
            Assert.Equal(new[] { "i", "[warning] w", "[error] f" }, Host.Logs.ToArray());
        }
        finally
        {
            // Log.Level is static, so it is restored for the tests that follow.
            Log.Level = old;
        }
    }

    [Fact]
    public void TimersFireRepeatAndRemoveAndTimeServiceTicksItsClock()
    {
        Boot.Start();
        // The Timer module exists only after Boot.Start. A delay of 100 fires once 0.1 s of frames
        // has passed, here after the second 0.05 s frame.
        TimerModule timers = ClientDaemon.Instance.FindModule("Timer") as TimerModule;
        List<ulong> fired = new List<ulong>();
        // A repeat count of 0 fires once, and a count of 2 fires twice in all, the second time
        // within the next two 0.1 s frames. The removed timer never fires.
        ulong once = timers.AddTimer(100, 0, id => fired.Add(id));
        ulong twice = timers.AddTimer(100, 2, id => fired.Add(id));
        timers.RemoveTimer(timers.AddTimer(50, 5, id => fired.Add(id)));
        Host.Frame(0.05f);
        Assert.Empty(fired);
        Host.Frame(0.05f);
        Assert.Equal(new[] { once, twice }, fired.ToArray());
        Host.Frame(0.1f);
        Host.Frame(0.1f);
        Assert.Equal(new[] { once, twice, twice }, fired.ToArray());
        // A callback that removes its own timer and adds one with no delay: that one fires on the next frame.
        fired.Clear();
        // self fires at 0.1 s and removes itself, so its count of 3 is never used up. It also adds
        // a zero-delay timer that fires on the next frame, and that timer's id is other + 1, one
        // past the last id handed out.
        ulong self = timers.AddTimer(100, 3, id => { fired.Add(id); timers.RemoveTimer(id); timers.AddTimer(0, 0, fired.Add); });
        ulong other = timers.AddTimer(100, 0, fired.Add);
        Host.Frame(0.1f);
        Host.Frame(0.1f);
        Host.Frame(0.1f);
        Assert.Equal(new[] { self, other, other + 1 }, fired.ToArray());

        // A fresh TimeService fills DateTimeString only after a full second of frames. The form is
        // year-month-day, two spaces, then hours:minutes:seconds, and LogicTime stays 0.
        TimeService clock = new TimeService();
        clock.Initialize();
        Host.Frame(0.5f);
        Assert.Null(clock.DateTimeString);
        Host.Frame(0.5f);
        Assert.Matches(@"^\d{4}-\d{1,2}-\d{1,2}  \d{1,2}:\d{1,2}:\d{1,2}$", clock.DateTimeString);
        clock.Update();
        Assert.Equal(Time.time, clock.CurrentEngineTime);
        Assert.Equal(Time.realtimeSinceStartup, clock.CurrentRealTime);
        Assert.Equal(0UL, clock.LogicTime);
    }

    [Fact]
    public void TaskStepsPausesAndStopsWithFinished()
    {
        Boot.Start();
        int[] steps = { 0 };
        // A Task starts at once and runs its first step during construction, so steps[0] is 1
        // before any frame.
        Task task = new Task(Count(steps, 100));
        List<bool> finished = new List<bool>();
        task.Finished += manual => finished.Add(manual);
        Assert.True(task.Running);
        Assert.Equal(1, steps[0]);
        Host.Frames(2);
        // Two frames bring the count to 3. While paused, three frames add nothing, and one frame
        // after Unpause gives 4.
        task.Pause();
        Host.Frames(3);
        Assert.True(task.Paused);
        Assert.Equal(3, steps[0]);
        task.Unpause();
        Host.Frame();
        Assert.Equal(4, steps[0]);
        // Stop ends the task at once, reporting Finished(true).
        task.Stop();
        Host.Frame();
        Assert.False(task.Running);
        Assert.Equal(4, steps[0]);
        Assert.Equal(new[] { true }, finished.ToArray());

        steps[0] = 0;
        // With false passed, the task waits for Start. It then runs out after its two steps and
        // reports Finished(false).
        task = new Task(Count(steps, 2), false);
        task.Finished += manual => finished.Add(manual);
        Host.Frame();
        Assert.Equal(0, steps[0]);
        task.Start();
        Host.Frames(3);
        Assert.Equal(2, steps[0]);
        Assert.Equal(new[] { true, false }, finished.ToArray());
    }

    [Fact]
    public void PageCacheAndListCacheKeepTheirWindows()
    {
        Host.Reset();
        // 25 items at 10 a page give 3 pages. Only three pages can be added, and AddCurPage
        // refuses a page unless forced with true.
        PageCache pages = new PageCache(10, 25);
        List<BasePageData> p1 = new List<BasePageData> { new PPageItem(1), new PPageItem(2) };
        List<BasePageData> p2 = new List<BasePageData>(), p3 = new List<BasePageData>();
        Assert.Equal(3, pages.TotalPageCount);
        Assert.True(pages.AddNextPage(p1) && pages.AddNextPage(p2) && pages.AddNextPage(p3));
        Assert.False(pages.AddNextPage(new List<BasePageData>()));
        Assert.False(pages.AddCurPage(p1));
        Assert.True(pages.AddCurPage(p1, true));
        Assert.Same(p1, pages.GetCurPage());
        Assert.Same(p2, pages.GetBeforePage());
        // Offset is 20, and ApplyNextCount is 5, the 25 items less those 20.
        Assert.Equal(20, pages.Offset);
        Assert.Equal(5, pages.ApplyNextCount);
        Assert.Same(p1, pages.GetNextPage());
        // Item index 2 is the second item of the current page. GetPage(0) gives null while
        // SetCurIndex(1) succeeds, and index 4 lies past the 3 pages.
        Assert.Same(p1[1], pages.GetCurPageItemByIndex(2));
        Assert.Null(pages.GetPage(0));
        Assert.False(pages.SetCurIndex(4));
        Assert.True(pages.SetCurIndex(1) && pages.CheckFrontPageOver());
        pages.Clear();
        Assert.Throws<NullReferenceException>(() => pages.GetPage(1));

        // The cache keeps two pages: adding page 2 evicts page 0 and destroys its textures, which
        // is why t0 then compares equal to null. Its dictionaries are static, so ResetState first
        // clears what earlier tests left.
        ListCacheManager cache = new ListCacheManager(2, 15);
        cache.ResetState();
        Texture2D t0 = new Texture2D(1, 1), t1 = new Texture2D(1, 1);
        cache.UpdateBuffImage(0, new List<Texture2D> { t0 });
        cache.UpdateVideoList(0, new List<VideoData>(), StoreListDataType.STORE_PANOVIDEO);
        cache.UpdateBuffImage(1, new List<Texture2D> { t1 });
        cache.UpdateVideoList(1, new List<VideoData>(), StoreListDataType.STORE_PANOVIDEO);
        Assert.True(cache.HitTheCache(1) && !cache.HitTheCache(2));
        cache.UpdateVideoList(2, new List<VideoData>(), StoreListDataType.STORE_PANOVIDEO);
        Assert.True(cache.HitTheCache(2) && !cache.HitTheCache(0));
        Assert.False(ListCacheManager.videoDataCache.ContainsKey(0));
        Assert.True(t0 == null && t1 != null);

        LocalVideo lv = new LocalVideo();
        // Local videos are looked up by page and offset; page 6 was never stored and gives null.
        // ResetState then empties both static caches and destroys the remaining texture.
        cache.UpdateLocalList(5, new List<LocalVideo> { lv }, StoreListDataType.STORE_PANOVIDEO);
        Assert.True(cache.HitLocalVideoTheCacheByDic(5));
        Assert.Same(lv, cache.GetLocalVideoByIndexOffset(5, 0));
        Assert.Null(cache.GetLocalVideoByIndexOffset(6, 0));
        cache.ResetState();
        Assert.Empty(ListCacheManager.videoDataCache);
        Assert.Empty(ListCacheManager.localInfoCache);
        Assert.True(t1 == null);
        // Evicting a page that stored no images.
        cache.UpdateVideoList(0, new List<VideoData>(), StoreListDataType.STORE_PANOVIDEO);
        cache.UpdateVideoList(1, new List<VideoData>(), StoreListDataType.STORE_PANOVIDEO);
        cache.UpdateVideoList(2, new List<VideoData>(), StoreListDataType.STORE_PANOVIDEO);
        Assert.True(cache.HitTheCache(2) && !cache.HitTheCache(0));
    }

    [Fact]
    public void PageItemAndKindDataLoadALocalImageIntoTheirView()
    {
        Boot.Start();
        string file = Path.Combine(Host.PersistentDataPath, "icon.png");
        File.WriteAllBytes(file, new byte[] { 1, 2, 3 });

        GameObject item = new GameObject("Item");
        Image root = item.AddComponent<Image>();
        Image pic = Child(item, "Pic").AddComponent<Image>();
        Text name = Child(item, "MovieName").AddComponent<Text>();
        PageItem page = new PageItem(1);
        page._name = "Movie";
        // ShowObjUI writes the name into the child named MovieName. The loaded image goes to the
        // child named Pic, never to the root Image.
        page.ShowObjUI(item);
        Assert.Equal("Movie", name.text);
        page.ShowImage(file);
        Host.Frames(2);
        Assert.Equal(8, pic.sprite.texture.width);
        Assert.Null(root.sprite);
        // With the sprite loaded, it goes to the picture again, not to the root Image.
        page.ShowImage(file);
        Assert.Same(page._sprite, pic.sprite);
        Assert.Null(root.sprite);

        PageItem missing = new PageItem(2);
        // A file that cannot be read leaves _sprite null and logs "getImage false ==== " followed
        // by the path.
        missing.ShowImage("/nowhere.png");
        Host.Frames(2);
        Assert.Null(missing._sprite);
        Assert.Contains("getImage false ==== /nowhere.png", Host.Logs);

        KindData kind = new KindData(1);
        Image kindImage = new GameObject("Kind").AddComponent<Image>();
        // KindData puts its image on the Image of the view itself. Once the image is loaded,
        // ShowObjUI on another view sets the same sprite at once, with no frame needed.
        kind.ShowObjUI(kindImage.gameObject);
        kind.ShowImage(file);
        Host.Frames(2);
        Assert.NotNull(kindImage.sprite);
        Image other = new GameObject("Kind2").AddComponent<Image>();
        kind.ShowObjUI(other.gameObject);
        Assert.Same(kindImage.sprite, other.sprite);
    }

    [Fact]
    public void MenuItemPopsOutAndBack()
    {
        Host.Reset();
        GameObject grand = new GameObject("Main");
        GameObject parent = Child(grand, "SelcBtns");
        GameObject item = Child(parent, "Home");
        GameObject uv = Child(grand, "UV");
        // The item starts at z 10 under SelcBtns, and after the first frame the UV object is
        // hidden.
        item.transform.position = new Vector3(0, 0, 10);
        MenuItemPopup popup = item.AddComponent<MenuItemPopup>();
        popup.m_GrandParentTransform = grand.transform;
        popup.m_ParentTransform = parent.transform;
        popup.m_PopupDistance = 0.8f;
        popup.m_UV = uv;
        popup.m_EnterAudioEffect = item.AddComponent<AudioSource>();
        Host.Frame();
        Assert.False(uv.activeSelf);

        // Selecting moves the item under Main at once, shows UV and plays the enter sound. The
        // item then moves 0.8 toward smaller z: half way (9.6) after 0.25 s and all the way (9.2)
        // by 0.55 s.
        popup.IsSelected = true;
        Assert.Same(grand.transform, item.transform.parent);
        Assert.True(uv.activeSelf && popup.m_EnterAudioEffect.isPlaying);
        Host.Wait(0.25f);
        Assert.Equal(9.6f, item.transform.position.z, 2);
        Host.Wait(0.3f);
        Assert.Equal(9.2f, item.transform.position.z, 3);
        // Still lifted out of its group while popped; back under it once returned.
        Assert.Same(grand.transform, item.transform.parent);

        // Deselecting hides UV at once. After 0.55 s the item is back at z 10 and under SelcBtns
        // again.
        popup.IsSelected = false;
        Assert.False(uv.activeSelf);
        Host.Wait(0.55f);
        Assert.Equal(10f, item.transform.position.z, 3);
        Assert.Same(parent.transform, item.transform.parent);
    }

    [Fact]
    public void SceneFadeGoesOpaqueCallsBackThenClears()
    {
        Host.Reset();
        int called = 0;
        // With a 1 s fade, the GUI alpha is 0.5 after 0.5 s. The callback runs once, after about a
        // second, and the fade then clears, with alpha near half again 0.5 s later.
        SceneFade.Instance.StartFade(() => called++, 1f);
        Host.Wait(0.5f);
        Assert.Equal(0.5f, GUI.color.a, 2);
        Assert.Equal(0, called);
        Host.Wait(0.55f);
        Assert.Equal(1, called);
        Host.Wait(0.5f);
        Assert.InRange(GUI.color.a, 0.4f, 0.6f);
        // Once the fade has ended it no longer sets GUI.color, so the white set by the test stays.
        // StopFade then does not run its callback.
        Host.Wait(0.6f);
        GUI.color = Color.white;
        Host.Frame();
        Assert.Equal(Color.white, GUI.color);
        SceneFade.Instance.StopFade(() => called++);
        Assert.Equal(1, called);

        // Stopped half way, the fade calls back once, by StopFade, and draws no more.
        SceneFade.Instance.StartFade(() => called++, 1f);
        Host.Wait(0.5f);
        SceneFade.Instance.StopFade(() => called++);
        GUI.color = Color.white;
        Host.Wait(1.1f);
        Assert.Equal(2, called);
        Assert.Equal(Color.white, GUI.color);
    }

    [Fact]
    public void GameSettingLoadKeepsTheDefaultsUntilSaved()
    {
        Host.Reset();
        // A fresh setting loads the defaults, volume 1 and HUD on. A new instance reads changed
        // values back only after Save.
        GameSetting setting = new GameSetting();
        setting.Load();
        Assert.Equal(1f, setting.SoundVolume);
        Assert.True(setting.IsHUDEnable);

        setting.SoundVolume = 0.5f;
        setting.IsHUDEnable = false;
        setting.Save();
        setting = new GameSetting();
        setting.Load();
        Assert.Equal(0.5f, setting.SoundVolume);
        Assert.False(setting.IsHUDEnable);
    }
}
