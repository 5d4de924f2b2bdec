/*
 * Loads and saves bundle package lists kept as XML files under Application.persistentDataPath, one
 * file each for the local, cached and remote lists. A missing local file is first recreated from a
 * text asset in Resources, while the cache and remote files are read as they are. Each load
 * follows the same chain: read the text, parse it as XML, find the top-level root element, then
 * turn each bundle or exe child into a PackageItem keyed by name. SaveConfigFile writes a
 * dictionary back in the same element and attribute layout.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using System;
using System.Xml.Schema;
using Object = UnityEngine.Object;


public class PackageConfig
{
    /// <summary>
    /// Keyed by PackageItem.Name. A failed load leaves the local or remote list null; the cache
    /// list is then an empty one.
    /// </summary>
    public Dictionary<string, PackageItem> LocalConfig = new Dictionary<string, PackageItem>();
    public Dictionary<string, PackageItem> CacheConfig = new Dictionary<string, PackageItem>();
    public Dictionary<string, PackageItem> RemoteConfig = new Dictionary<string, PackageItem>();

    #region xmlConfigString
    static readonly string root = "root";
    static readonly string bundle = "bundle";
    static readonly string executable = "exe";
    static readonly string bundleName = "name";
    static readonly string bundleVersion = "version";
    static readonly string bundleURI = "uri";
    static readonly string bundleMD5 = "md5";
    static readonly string bundleLength = "length";
    #endregion
    
    /// <summary>
    /// Each path starts with a slash, so it is appended directly to Application.persistentDataPath.
    /// </summary>
    public static readonly string localConfigPath = "/bundleConfig.xml";
    public static readonly string cacheConfigpath = "/bundleCacheConfig.xml";
    public static readonly string remoteConfigPath = "/bundleRemoteConfig.xml";

    /// <summary>
    /// 加载本地bundle包配置
    /// </summary>
    public bool LoadLocalConfig()
    {
        string localConfigAbsPath = Application.persistentDataPath + localConfigPath;
        // The copy runs only when the file is absent, so an existing local file, even an
        // unreadable one, is never replaced from Resources.
        if (!File.Exists(localConfigAbsPath) && !CopyFile(localConfigAbsPath))
        {
            return false;
        }
        
        return LoadConfigToDic(localConfigAbsPath,out LocalConfig);
    }
    
    /// <summary>
    /// 加载自动更新时下载的本地和远端配置
    /// </summary>
    public bool LoadCacheAndRemoteConfig()
    {
        // Only the remote load decides the return value; a missing or empty cache list is an empty one.
        if (!File.Exists(Application.persistentDataPath + cacheConfigpath)
            || !LoadConfigToDic(Application.persistentDataPath + cacheConfigpath, out  CacheConfig))
        {
            CacheConfig = new Dictionary<string, PackageItem>();
        }

        return LoadConfigToDic(Application.persistentDataPath + remoteConfigPath, out  RemoteConfig);
    }

    #region helperTools 
    /// <summary>
    /// 读取本地配置到config
    /// </summary>
    bool LoadConfigToDic(string path, out Dictionary<string, PackageItem> config)
    {
        // config ends up null after a read or parse failure, but as an empty dictionary when the
        // root was found and no items survived. In both cases the method returns false.
        config = null;
        string fileStr;
        // Malformed XML becomes a null document and then a null root, which ends in false below.
        if (!LoadFile(path, out fileStr) || fileStr == null)
        {
            return false;
        }
        XmlDocument doc = LoadXmlDocument(fileStr);
        XmlNode rootNode = FindXmlRootNode(doc);
        if (rootNode == null)
        {
            return false;
        }

        Dictionary<string, PackageItem> _config = new Dictionary<string, PackageItem>();

        //解析子节点
        try
        {
            foreach (XmlElement xle in rootNode.SelectNodes("*"))
            {
                // Both bundle and exe elements are read; any other element name, and any comment,
                // is skipped.
                if (xle.Name == bundle || xle.Name == executable)
                {
                    // GetAttribute returns an empty string for a missing attribute, so a missing
                    // length fails ulong.Parse and clears the whole list. A version that does not
                    // have three dot parts becomes 0.0.0, and one that fails to parse becomes a
                    // null version without stopping the load.
                    var item = new PackageItem(xle.GetAttribute(bundleName), Version.FromString(xle.GetAttribute(bundleVersion)),
                        xle.GetAttribute(bundleURI), xle.GetAttribute(bundleMD5),
                        ulong.Parse(xle.GetAttribute(bundleLength)));
                    // IsExecutable follows the name attribute, not the element name: a bundle
                    // element named exe is marked, while an exe element with another name is not.
                    if (item.Name == executable)
                    {
                        item.IsExecutable = true;
                    }
                    _config.Add(item.Name, item);
                }
            }
        }
        catch (Exception e)
        {
            // An error while reading children, such as a bad length or a repeated name, discards
            // everything read so far, so the result is all or nothing.
            _config.Clear();
        }

        config = _config;
        // A root with no bundle or exe children gives an empty dictionary and returns false, the
        // same result as a failed read.
        if (_config.Count > 0)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 复制配置文件
    /// </summary>
    static bool CopyFile(string path)
    {
        bool ret = false;
        string fileName = Path.GetFileName(path);
        // The resource is looked up by the file name of the target path, and its text is written
        // to that path unchanged.
        TextAsset TextAsset = Resources.Load<TextAsset>(fileName);
        if (TextAsset == null || string.IsNullOrEmpty(TextAsset.text))
        {
            return ret;
        }

        string content = TextAsset.text;

        Resources.UnloadAsset(TextAsset);

        try
        {
            // WriteAllText creates or overwrites the file. A failure is logged and returns false,
            // which in turn makes LoadLocalConfig return false.
            File.WriteAllText(path, content);
            ret = true;
        }
        catch (Exception e)
        {
            Log.Error("PackageConfig.CopyFile Failed ,exception is " + e.ToString());
        }

        return ret;
    }
    /// <summary>
    /// 从指定路径读取配置文件内容
    /// </summary>
    static bool LoadFile(string path, out string content)
    {
        bool ret = true;

        content = null;

        try
        {
            content = File.ReadAllText(path);
        }
        catch (Exception e)
        {
            Log.Error("PackageConfig.LoadFile Failed,exception is " + e.ToString());
            ret = false;
        }
        
        return ret;
    }
    /// <summary>
    /// 读取xml文本内容为xml doc
    /// </summary>
    private XmlDocument LoadXmlDocument(string text)
    {
        var doc = new XmlDocument();
        try
        {
            doc.LoadXml(text);
        }
        catch (XmlException e)
        {
            Log.Error("PackageConfig.LoadXmlDocument Failed ,except is" + e.ToString());
            // A parse error returns null rather than a half-loaded document; FindXmlRootNode then
            // logs the null and returns no root.
            doc = null;
        }

        return doc;
    }

    /// <summary>
    /// 获取Xml文档的根节点
    /// </summary>
    XmlNode FindXmlRootNode(XmlDocument doc)
    {
        XmlNode rootNode = null;
        if (doc==null)
        {
            Log.Error("PackageConfig.FindXmlRootNode Failed ,Invalid parameter,doc is null");
            return rootNode;
        }

        /**找到根节点**/
        foreach (XmlNode node in doc.ChildNodes)
        {
            // Only the document's top-level nodes are searched, and the name match ignores case,
            // so Root or ROOT is accepted; a root nested deeper is not found.
            if (node.Name.ToLower() == root)
            {
                rootNode = node;
                break;
            }
        }
        return rootNode;
    }
    /// <summary>
    /// 将config保存到指定文件中
    /// </summary>
    public void SaveConfigFile(string path, Dictionary<string, PackageItem> dict)
    {
        
        // FileMode.Create truncates an existing file, so its previous contents are gone before
        // anything new is written.
        XmlTextWriter xmlWriter = new XmlTextWriter(File.Open(path, FileMode.Create), Encoding.UTF8);

        if (xmlWriter.WriteState == WriteState.Error)
        {
            Log.Error(String.Format("PackageConfig.SaveConfigFile Failed,{0} can't been write", path));
            return;
        }

        try
        {
            xmlWriter.Indentation = 4;
            xmlWriter.WriteStartElement(root);
            foreach (var item in dict.Values)
            {
                // Every item is written as a bundle element, executables included, so IsExecutable
                // is not stored. On reload, it is set again only for items named exe.
                xmlWriter.WriteStartElement(bundle);
                xmlWriter.WriteAttributeString(bundleName, item.Name);
                xmlWriter.WriteAttributeString(bundleVersion, item.version.ToString());
                xmlWriter.WriteAttributeString(bundleURI, item.URI);
                xmlWriter.WriteAttributeString(bundleMD5, item.MD5);
                xmlWriter.WriteAttributeString(bundleLength, item.Length.ToString());
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }
        catch (Exception e)
        {
            Log.Error(String.Format("PackageConfig.SaveConfigFile Failed,{0} can't been write", path));
        }
        
        // Flush and Close still run after a caught error, so a failed write can leave a partly
        // written document on disk.
        xmlWriter.Flush();
        xmlWriter.Close();
    }
    
    #endregion
}

/// <summary>
/// A plain record of one package entry; IsExecutable starts false and is set by LoadConfigToDic
/// after construction.
/// </summary>
public class PackageItem
{
    public string Name;
    public Version version;
    public string URI;
    public string MD5;
    public ulong Length;
    public bool IsExecutable;

    public PackageItem(string name, Version version, string URI, string MD5, ulong length)
    {
        this.Name = name;
        this.version = version;
        this.URI = URI;
        this.MD5 = MD5;
        this.Length = length;
        this.IsExecutable = false;
    }
}
