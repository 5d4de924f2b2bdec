/// <summary>
/// Groups the JSON key names used by this program as string constants, one nested class per kind of
/// record: shared resource fields, video, app, download, local file and download progress. Code
/// that reads or writes these records can refer to each key by a named constant instead of
/// repeating a literal, so every spelling lives in one place.
/// </summary>
public class JsonColumns
{
	public class Base
	{
		public const string CREATETIME = "createTime";

		public const string DESCRIPTION = "description";

		public const string DOWNURL = "downUrl";

		public const string FILESIZE = "fileSize";

		public const string ID = "id";

		public const string NAME = "name";

		public const string RESOURCETYPE = "resourceType";

		public const string STATE = "state";

		public const string STATUS = "status";

		public const string ICONPATH = "iconPath";

		public const string PATH = "path";

		public const string POSTER = "poster";
	}

	public class Video
	{
		public const string CONTENTTYPE = "contentType";

		public const string LIVEURL = "liveUrl";
	}

	public class App
	{
		public const string PACKAGENAME = "packageName";

		public const string UPDATETIME = "updateTime";

		public const string VERSIONCODE = "versionCode";

		public const string VERSIONName = "versionName";
	}

	public class Download
	{
		public const string ID = "id";

		public const string NAME = "name";

		/// <summary>
		/// The value is "icon", not the "iconPath" used by Base and Local, so these constants name
		/// different keys.
		/// </summary>
		public const string ICONPATH = "icon";

		/// <summary>
		/// The value is "Path" with a capital P, unlike the "path" in Base and Local, so it does
		/// not match their key.
		/// </summary>
		public const string PATH = "Path";

		public const string STATUS = "status";

		public const string RESOURCETYPE = "resourceType";

		public const string PACKAGENAME = "packageName";

		public const string DOWNLOADSIZE = "downloadSize";

		public const string FILESIZE = "fileSize";

		public const string URL = "url";

		public const string TITLE = "title";

		public const string SIGNUTRES = "signutres";
	}

	public class Local
	{
		public const string ID = "id";

		public const string TITLE = "title";

		public const string PATH = "path";

		public const string SIZE = "size";

		public const string ICONPATH = "iconPath";

		public const string DURATION = "duration";
	}

	public class DownloadStatus
	{
		public const string ID = "id";

		public const string URL = "url";

		public const string SPEED = "speed";

		/// <summary>
		/// The value is "downLength", which is shorter than the constant's name.
		/// </summary>
		public const string DOWNLOADLENGTH = "downLength";

		public const string TOTALSIZE = "totalSize";
	}
}
