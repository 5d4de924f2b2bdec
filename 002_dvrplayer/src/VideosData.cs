/*
 * Plain data record for one video. Its underscore fields are filled by CreateData and the two
 * setters. The video-info constructor fills some of both field sets. For example, the title goes
 * to both _movieName and videoName.
 */
using UnityEngine;
using System.Collections.Generic;
public class VideosData : BaseURLData 
{
    public VideoTypes _videoType;
    public VideoStateTypes _type;
    public int _level;
    public string _times;
    public string _quality;
    public string _keyword;
    public string _size;
    public string _detail;
    public int _serialNum;
    public string _movieName;
	public List<string> recommend;

	public string videoName;
	public string height;
	public string width;
	public string status;
	public string  iconUrl;
	public string poster;
	public string description;
	public string downUrl;
	public string fileSize;
	public string quality;
	public string duration;
	public int resoureID;
	public string url;

	/// <summary>
	/// Leaves every field at its default.
	/// </summary>
	public VideosData(int index):base(index)
    {

    }

    /// <summary>
    /// A record of the video-info reply (JsonHelper.GetVideoInfo). invalidCount, resourceType,
    /// sourceUrlLive and recommenmd have no field here and are not kept.
    /// </summary>
    public VideosData(VideoTypes type, VideoStateTypes state, int invalidCount, string title, string duration, string poster, string length, int resourceType, string resourceId, string sourceUrlLive, string sourceUrl, bool recommenmd = false):base(int.MaxValue)
    {
        _videoType = type;
        _type = state;
        // The title is stored in both name fields, so code reading either one sees it.
        _movieName = videoName = title;
        this.duration = duration;
        this.poster = poster;
        // length goes to _times while duration keeps its own field.
        _times = length;
        // Must be a decimal integer string, e.g. "42" becomes 42; null or non-numeric text makes
        // int.Parse throw.
        resoureID = int.Parse(resourceId);
        url = sourceUrl;
    }
    /// <summary>
    /// Overwrites only the underscore fields; the unprefixed fields are left unchanged.
    /// </summary>
    public void CreateData(string name, VideoTypes videoType, VideoStateTypes type, int level, string times, string quality, string keyword, string size, string detail, int serail)
    {
        _movieName = name;
        _videoType = videoType;
        _type = type;
        _level = level;
        _times = times;
        _quality = quality;
        _keyword = keyword;
        _size = size;
        _detail = detail;
        _serialNum = serail;
    }

    public void SetVideoType(VideoTypes vt)
    {
        _videoType = vt;
    }

    public void SetVideoStateType(VideoStateTypes vt)
    {
        _type = vt;
    }

   
}
