/*
 * Turns JSON text into typed lists of video, app, download, local-video and download-status
 * records, reading each array element field by field with LitJson. The list readers share one
 * pattern: parse, require a top-level array, copy each named key through ToString, and on any
 * error log it and return what was built so far. The filter methods rerun GetListFromDownloadJson
 * and keep entries by status or resource type, and GetStatusInfo searches the status list by id.
 * GetVideoInfo instead reads one response object, lets errors reach the caller, and writes its
 * results into the caller's variables by reference.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Stateless; every method is static and keeps nothing between calls.
/// </summary>
public class JsonHelper  {

    /// <summary>
    /// 视频数据  常规化
    /// </summary>
    public static List<VideoData> GetListFromVideoJson(string json)
    {
        // Declared outside the try, so a throw during the loop still returns the entries added
        // before it. If reading the third element throws, the caller gets two items, and only the
        // log shows the loss.
        List<VideoData> listData = new List<VideoData>();
        try
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            // JSON whose top level is an object or a scalar is not treated as an error here; it
            // simply gives an empty list.
            if (jsonData.IsArray)
            {
                int jsonLen = jsonData.Count;
                for (int i = 0; i < jsonLen; i++)
                {
                    VideoData item = new VideoData();
                    // All 14 keys are read for every element, and a missing key or a JSON null
                    // here throws and ends the loop. Numbers are kept as their text, so fileSize
                    // stays a string such as 93413779.
                    item.iconPath = jsonData[i]["iconPath"].ToString();
                    item.description = jsonData[i]["description"].ToString();
                    item.resourceType = jsonData[i]["resourceType"].ToString();
                    item.downUrl = jsonData[i]["downUrl"].ToString();
                    item.status = jsonData[i]["status"].ToString();
                    item.state = jsonData[i]["state"].ToString();
                    item.id = jsonData[i]["id"].ToString();
                    item.name = jsonData[i]["name"].ToString();
                    item.fileSize = jsonData[i]["fileSize"].ToString();
                    item.createTime = jsonData[i]["createTime"].ToString();
                    item.path = jsonData[i]["path"].ToString();
                    item.poster = jsonData[i]["poster"].ToString();
                    item.contentType = jsonData[i]["contentType"].ToString();
                    item.liveUrl = jsonData[i]["liveUrl"].ToString();

                    listData.Add(item);
                }
            }
        }
        catch (Exception e)
        {
            // The exception is not rethrown; the caller only sees a shorter or empty list.
            TorbenixLog.LogError(e.Message);
        }
        return listData;
    }

    /// <summary>
    /// 应用数据 常规化
    /// </summary>
    public static List<AppInfo> GetListFromAppJson(string json)
    {
        List<AppInfo> listData = new List<AppInfo>();
        try
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            if (jsonData.IsArray)
            {
                int jsonLen = jsonData.Count;
                for (int i = 0; i < jsonLen; i++)
                {
                    AppInfo item = new AppInfo();
                    item.iconPath = jsonData[i]["iconPath"].ToString();
                    item.description = jsonData[i]["description"].ToString();
                    item.resourceType = jsonData[i]["resourceType"].ToString();
                    item.downUrl = jsonData[i]["downUrl"].ToString();
                    item.status = jsonData[i]["status"].ToString();
                    item.state = jsonData[i]["state"].ToString();
                    item.id = jsonData[i]["id"].ToString();
                    item.name = jsonData[i]["name"].ToString();
                    item.fileSize = jsonData[i]["fileSize"].ToString();
                    item.createTime = jsonData[i]["createTime"].ToString();
                    item.path = jsonData[i]["path"].ToString();
                    item.poster = jsonData[i]["poster"].ToString();

                    // Besides the 12 keys shared with the video reader, each app element must also
                    // carry packageName, updateTime, versionCode and versionName. versionCode is
                    // stored as text, not as a number.
                    item.packageName = jsonData[i]["packageName"].ToString();
                    item.updateTime = jsonData[i]["updateTime"].ToString();
                    item.versionCode = jsonData[i]["versionCode"].ToString();
                    item.versionName = jsonData[i]["versionName"].ToString();
                    listData.Add(item);
                }
            }
        }
        catch (Exception e)
        {
            TorbenixLog.LogError(e.Message);
        }
        return listData;

    }

    /// <summary>
    /// 下载资源数据 常规化
    /// </summary>
    public static List<DownloadInfo> GetListFromDownloadJson(string json)
    {
        List<DownloadInfo> listData = new List<DownloadInfo>();
        try
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            if (jsonData.IsArray)
            {
                int jsonLen = jsonData.Count;
                // Logs the element count before the loop, so the log shows how many entries
                // arrived even when parsing stops early.
                UnityEngine.Debug.Log("GetListFromDownloadJson :" + jsonLen);
                for (int i = 0; i < jsonLen; i++)
                {
                    DownloadInfo item = new DownloadInfo();

                    item.id = jsonData[i]["id"].ToString();
                    item.name = jsonData[i]["name"].ToString();
                    item.icon = jsonData[i]["icon"].ToString();
                    // The path comes from the key Path with a capital P, unlike the lowercase keys
                    // around it. JSON keys are case-sensitive, so an element carrying only a
                    // lowercase path key throws here and ends the loop.
                    item.path = jsonData[i]["Path"].ToString();
                    item.status = jsonData[i]["status"].ToString();
                    item.resourceType = jsonData[i]["resourceType"].ToString();
                    item.packageName = jsonData[i]["packageName"].ToString();
                    item.downloadSize = jsonData[i]["downloadSize"].ToString();
                    item.fileSize = jsonData[i]["fileSize"].ToString();

                    // With url, title and signutres, every download element needs twelve keys in
                    // all.
                    item.url = jsonData[i]["url"].ToString();
                    item.title = jsonData[i]["title"].ToString();
                    item.signutres = jsonData[i]["signutres"].ToString();

                    listData.Add(item);
                }
            }
        }
        catch (Exception e)
        {
            TorbenixLog.LogError(e.Message);
        }

        return listData;
    }

    /// <summary>
    /// 获取下载完成视频列表数据 常规化
    /// </summary>
    public static List<DownloadInfo> GetDownloadInfoListFromDownloadJson(string json, VideoPlanListDataType type)
    {
        List<DownloadInfo> datas = GetListFromDownloadJson(json);
        UnityEngine.Debug.Log("GetDownloadInfoListFromDownloadJson  count: " + datas.Count);
        List<DownloadInfo> newdatas = new List<DownloadInfo>();
        int len = datas.Count;

        for (int i = 0; i < len; i++)
        {
            DownloadInfo item = datas[i];
            // Both named types keep the same entries: those whose status is exactly
            // DOWNLOAD_FINISH, compared case-sensitively. Any other type value returns an empty
            // list regardless of status.
            if (type == VideoPlanListDataType.PANOVIDEO && item.status == "DOWNLOAD_FINISH")
            {
                newdatas.Add(item);
            }
            else if (type == VideoPlanListDataType.VIDEO3D && item.status == "DOWNLOAD_FINISH")
            {
                newdatas.Add(item);
            }
        }


        // Items are the same objects as in the parsed list, kept in input order.
        return newdatas;
    }

    /// <summary>
    /// 获取下载应用列表数据 常规化
    /// </summary>
    public static List<DownloadInfo> GetDownloadAppInfoListFromDownloadJson(string json)
    {
        List<DownloadInfo> datas = GetListFromDownloadJson(json);
        List<DownloadInfo> newdatas = new List<DownloadInfo>();
        int len = datas.Count;
        for (int i = 0; i < len; i++)
        {
            DownloadInfo item = datas[i];
            // resourceType is compared as text, so a JSON number 103 or the string 103 matches,
            // but a string such as 0103 does not.
            if ("103".Equals(item.resourceType))
            {
                newdatas.Add(item);
            }
        }
        return newdatas;
    }

    /// <summary>
    /// 获取已安装下载应用列表数据 常规化
    /// </summary>
    public static List<DownloadInfo> GetInstallDownloadAppListFromDownloadJson(string json)
    {
        List<DownloadInfo> datas = GetListFromDownloadJson(json);
        List<DownloadInfo> newdatas = new List<DownloadInfo>();
        int len = datas.Count;
        for (int i = 0; i < len; i++)
        {
            DownloadInfo item = datas[i];
            // A stricter subset of GetDownloadAppInfoListFromDownloadJson, because the status must
            // also be exactly DOWNLOAD_INSTALLED. An app entry with any other status, such as
            // DOWNLOAD_FINISH, is left out.
            if ("103".Equals(item.resourceType) && item.status == "DOWNLOAD_INSTALLED")
            {
                newdatas.Add(item);
            }
        }
        return newdatas;
    }


    /// <summary>
    /// Maps local video keys onto differently named fields: id, title, iconPath, path, size and
    /// duration fill LocId, LocTitle, LocIconPath, LocPath, LocSize and TimeDuration. Like the
    /// other readers, it returns the entries read before any failure.
    /// </summary>
    public static List<LocalVideo> GetListFromLocalJson(string json)
    {
        List<LocalVideo> listData = new List<LocalVideo>();
        try
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            if (jsonData.IsArray)
            {
                int jsonLen = jsonData.Count;
                for (int i = 0; i < jsonLen; i++)
                {
                    LocalVideo item = new LocalVideo();
                    item.LocId = jsonData[i]["id"].ToString();
                    item.LocTitle = jsonData[i]["title"].ToString();
                    item.LocIconPath = jsonData[i]["iconPath"].ToString();
                    // Writes one log line per element as it is read.
                    Debug.Log("LocIconPath : " + jsonData[i]["iconPath"].ToString());
                    item.LocPath = jsonData[i]["path"].ToString();
                    item.LocSize = jsonData[i]["size"].ToString();
                    item.TimeDuration = jsonData[i]["duration"].ToString();
                    listData.Add(item);
                }
            }
        }
        catch (Exception e)
        {
            TorbenixLog.LogError(e.Message);
        }

        return listData;
    }

    /// <summary>
    /// Reads download progress records. speed, downLength and totalSize stay text, so a caller
    /// computing a percentage must parse them itself.
    /// </summary>
    public static List<DownloadingStatusInfo> GetListFromDownloadStatusJson(string json)
    {
        List<DownloadingStatusInfo> listData = new List<DownloadingStatusInfo>();
        try
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            if (jsonData.IsArray)
            {
                int jsonLen = jsonData.Count;

                for (int i = 0; i < jsonLen; i++)
                {
                    DownloadingStatusInfo item = new DownloadingStatusInfo();
                    item.DLId = jsonData[i]["id"].ToString();
                    item.DLURL = jsonData[i]["url"].ToString();
                    item.DLSpeed = jsonData[i]["speed"].ToString();
                    item.DLLength = jsonData[i]["downLength"].ToString();
                    item.DLTotalSize = jsonData[i]["totalSize"].ToString();
                    listData.Add(item);
                }
            }
        }
        catch (Exception e)
        {
            TorbenixLog.LogError(e.Message);
        }
        return listData;
    }

    /// <summary>
    /// A linear search that returns the first entry whose id matches exactly, or null when nothing
    /// matches or the JSON yields no list. id must not be null once the list has entries, because
    /// id.Equals is called on it. With duplicate ids, only the earliest is found.
    /// </summary>
    public static DownloadingStatusInfo GetStatusInfo(string json, string id)
    {
        DownloadingStatusInfo item = null;
        List<DownloadingStatusInfo> listData = GetListFromDownloadStatusJson(json);
        if (listData.Count > 0)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (id.Equals(listData[i].DLId))
                {
                    item = listData[i];
                    break;
                }
            }
        }
        return item;
    }


    /// <summary>
    /// Nothing is caught here. Malformed JSON, a missing field, or a non-numeric type, state or
    /// resourceType reaches the caller as an exception, possibly after curData and recomData have
    /// already changed.
    /// </summary>
    public static void GetVideoInfo(string json, ref VideosData curData, ref Stack<VideosData> recomData)
    {
        JsonData jsonData = JsonMapper.ToObject(json);

        //{
        //        "code":"SUCCESS",
        //        "message":"SUCCESS-9501",
        //        "data":{
        //                "type":3,
        //                "state":1,
        //                "title":"title",
        //                "duration":"duration",
        //                "poster":"poster",
        //                "length":"length",
        //                "resourceType":"resourceType",
        //                "resourceId":"resourceId",
        //                "sourceUrlLive":"sourceUrlLive",
        //                "sourceUrl":"sourceUrl",
        //                "monkeyExtraData":[],
        //                "recList":[],
        //                "code":"0",
        //                "message":"成功",
        //                "description":"成功",
        //                "errorId":"errorId",
        //                "implementationMonitor":1,
        //                "languageType":"0",
        //                "invalidCount":1
        //                },
        //        "timestamp":"timestamp",
        //        "sequence":"sequence",
        //        "signature":"signature",
        //        "appKey":"appKey",
        //        "additional":{"key":"value"}
        //}

        VideoTypes type = VideoTypes.None;
        // These defaults hold the top-level video's values until the data object is read, and they
        // reach curData only if recList has at least one entry.
        VideoStateTypes state = VideoStateTypes.CONTENT_STATE_INVALIDATE;
        int invalidCount = 0;
        string title = "";
        string duration = "";
        string poster = "";
        string length = "";
        int resourceType = 0;
        string resourceId = "";
        string sourceUrlLive = "";
        string sourceUrl = "";
        string monkeyExtraData = "";


        VideosData recData = null;

        // Any code other than the exact string SUCCESS leaves curData and recomData untouched,
        // without logging.
        if (jsonData["code"].ToString() == "SUCCESS")
        {
            JsonData data = jsonData["data"];
            int typeID = System.Convert.ToInt32(data["type"].ToString());
            // The integer is cast to the enum without a range check, so a state with no matching
            // member is kept as that number.
            state = (VideoStateTypes) System.Convert.ToInt32(data["state"].ToString());
            title = data["title"].ToString();
            duration = data["duration"].ToString();
            poster =data["poster"].ToString();
            length = data["length"].ToString();
            resourceType =int.Parse(data["resourceType"].ToString());
            resourceId = data["resourceId"].ToString();
            sourceUrlLive = data["sourceUrlLive"].ToString();
            sourceUrl = data["sourceUrl"].ToString();
            monkeyExtraData = data["monkeyExtraData"].ToString();

            invalidCount =System.Convert.ToInt32( data["invalidCount"].ToString());

            // Only type ids 1 and 3 are mapped. Any other id is logged, the video keeps type None,
            // and parsing continues.
            switch (typeID)
            {
                case 1:
                    type = VideoTypes.OnlineVideo; //异地视频
                    break;
                case 3:
                    type = VideoTypes.LocalVideo; //本地视频
                    break;
                default:
                    TorbenixLog.LogError("there is no matching video type:" + typeID);
                    break;
            }

            // curData is only built inside the loop below. A response whose recList is empty or
            // not an array changes neither curData nor recomData, even when code is SUCCESS.
            JsonData recList = data["recList"];
            if (recList.IsArray)
            {
                int datalength = recList.Count;
                for (int i = 0; i < datalength; i++)
                {
                    JsonData kdata = recList[i];
                    VideoTypes ptype = VideoTypes.None;
                    int playerTypeID = Convert.ToInt32(kdata["type"].ToString());
                    switch (playerTypeID)
                    {
                        case 1:
                            ptype = VideoTypes.OnlineVideo; //异地视频
                            break;
                        case 3:
                            ptype = VideoTypes.LocalVideo; //本地视频
                            break;
                        default:
                            TorbenixLog.LogError("there is no matching video type:" + playerTypeID);
                            break;
                    }


                    // Each recommendation follows the same field rules as the top-level data and
                    // is flagged with recommenmd set to true.
                    VideoStateTypes pstate =  (VideoStateTypes) System.Convert.ToInt32(kdata["state"].ToString());
                    int pinvalidCount =Convert.ToInt32( kdata["invalidCount"].ToString());
                    string ptitle = kdata["title"].ToString();
                    string pduration = kdata["duration"].ToString();
                    string pposter = kdata["poster"].ToString();
                    string plength = kdata["length"].ToString();
                    int presourceType =int.Parse( kdata["resourceType"].ToString());
                    string presourceId = kdata["resourceId"].ToString();
                    string psourceUrlLive = kdata["sourceUrlLive"].ToString();
                    string psourceUrl = kdata["sourceUrl"].ToString();
                    string pmonkeyExtraData = kdata["monkeyExtraData"].ToString();

                    recData = new VideosData(ptype, pstate, pinvalidCount,ptitle, pduration, pposter,plength, presourceType,presourceId, psourceUrlLive, psourceUrl,recommenmd:true);
                    // The first recList entry triggers building curData from the top-level fields
                    // and clearing the stack before it is pushed.
                    if (i == 0)
                    {
                        // If a later entry throws, curData has already been replaced and recomData
                        // holds only the entries pushed before the failure. For example, it holds
                        // two items when the third entry has a non-numeric type.
                        curData = new VideosData(type, state, invalidCount,title, duration, poster,length, resourceType,resourceId, sourceUrlLive, sourceUrl);
                        // recomData must be non-null here. Clearing it drops the recommendations
                        // from any earlier response before the new ones are pushed.
                        recomData.Clear();
                    }
                    // Entries are pushed in order, so Pop returns the last one first. A recList
                    // of 4 leaves 4 items, with index 3 on top.
                    recomData.Push(recData);
                }
            }
        }


    }
}
