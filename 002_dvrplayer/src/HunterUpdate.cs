/*
 * Runs an incremental content update against a remote server. BeginUpdate downloads the remote
 * package config, and check4Update compares it with the local config, deletes files that are no
 * longer listed and queues new or changed items. download4Update then downloads uncached items one
 * at a time, and each finished download re-enters it through onDownloadFile. Install4Update moves
 * each downloaded .cache file over its live file and saves the remote config as the new local
 * config. Progress is reported through content: 0.1 to 0.9 while downloading, 0.9 while installing
 * and 1.0 on success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using CoroutineController = SingletonMonoBehaviour<ClientDaemon>;
//更新控制器
public class HunterUpdate
{
    //通信协议
    private string protocol;

    //远程服务器地址
    private string host;

    //远程服务器端口
    private short port;

    private string remoteConfigURI;

    /// <summary>
    /// combineURL inserts this as the first path segment after the host and port.
    /// </summary>
    private string sp;

    //下载控制器
    private UDownloader downloader;

    //下载迭代器
    private DownloadIterator downloadIterator;

    //更新内容包装类
    private UpdateContent content;

    //下载缓存文件拓展名
    static readonly string cacheExt = ".cache";

    /// <summary>
    /// Holds the local, cache and remote package configs; check4Update loads them, and
    /// onDownloadFile updates the cache config as files arrive.
    /// </summary>
    private PackageConfig config;
    public HunterUpdate(string protocol, string host, short port, string remoteConfigURI, string sp)
    {
        this.protocol = protocol;
        this.host = host;
        this.port = port;
        this.remoteConfigURI = remoteConfigURI;
        this.sp = sp;

        downloader = new UDownloader();
        content = new UpdateContent();
        config = new PackageConfig();
    }

    //开始更新
    public void BeginUpdate(AsyncOpCallback callback)
    {
        content.callback = callback;
        // onDownloadConfig receives every report from this download; only Done and Fail move the
        // update on.
        downloader.BeginDownload(combineURL(remoteConfigURI),Application.persistentDataPath, new AsyncOpCallback(onDownloadConfig), null, null);
    }

    //下载远程配置文件
    private void onDownloadConfig(IAsyncOpContent cont)
    {
        if (cont.Step == AsyncOpStep.Fail)
        {
            content.StepNext(UpdateStep.Failed, AsyncOpStep.Fail, 0.0f, "Download Configuration File Failed");
        }
        else
        {
            if (cont.Step == AsyncOpStep.Done)
            {
                content.StepNext(UpdateStep.Check, AsyncOpStep.Processing, 0.0f, null);
                check4Update();
            }
        }
    }

    //核查需要更新的内容
    private void check4Update()
    {
        // Both configs must load; otherwise the update ends as Failed before anything is deleted
        // or downloaded.
        if (!config.LoadLocalConfig() || !config.LoadCacheAndRemoteConfig())
        {
            content.StepNext(UpdateStep.Failed, AsyncOpStep.Fail, 0.0f, "Load Update Config Failed");
            return;
        }

        downloadIterator = new DownloadIterator();

        // Starts with the local entries that are missing from the remote config. push also adds
        // the name of every queued item, so the old copy of a changed file is deleted along with
        // the obsolete files.
        List<string> removeList = new List<string>();
        foreach (var localKey in config.LocalConfig.Keys)
        {
            if (!config.RemoteConfig.ContainsKey(localKey))
            {
                removeList.Add(localKey);
            }
        }

        // Adds the item's length to totalLength for progress, queues the item and marks its name
        // for deletion.
        PushFunc push = (dit, rl, pkgItem) =>
                {
                    dit.totalLength += pkgItem.Length;
                    dit.Push(pkgItem);
                    rl.Add(pkgItem.Name);
                };

        foreach (var remoteKey in config.RemoteConfig.Keys)
        {
            //检测哪些资源是有需要文件
            //case1.remote里面增加的文件
            // 操作：加入下载队列
            if (!config.LocalConfig.ContainsKey(remoteKey))
            {
                push(downloadIterator, removeList, config.RemoteConfig[remoteKey]);
                continue;
            }

            //case2.文件内容发生的变化
            //操作：加入下载队列，从Local中将其移除
            if (config.RemoteConfig[remoteKey].version.ToString() != config.LocalConfig[remoteKey].version.ToString()
                || config.RemoteConfig[remoteKey].MD5 != config.LocalConfig[remoteKey].MD5)
            {
                push(downloadIterator, removeList, config.RemoteConfig[remoteKey]);
                continue;
            }
        }

        //case3.local里面有多余的文件
        //操作：删除本地非必须文件
        for (int i = 0; i < removeList.Count; i++)
        {
            // Deletion uses only the file-name part of the config key, placed directly in
            // persistentDataPath.
            File.Delete(Application.persistentDataPath + "/" + Path.GetFileName(removeList[i]));
        }

        //处理文件列表
        content.StepNext(UpdateStep.Download, AsyncOpStep.Processing, 0.1f, null);
        download4Update();
    }

    //从服务器下载文件
    private void download4Update()
    {
        // Pop advances the index before reading, so Index < Count - 1 means an item remains: with
        // 3 items the loop pops indices 0, 1 and 2, and with none it goes straight to
        // Install4Update. The first uncached item starts a download and returns, and
        // onDownloadFile resumes the loop at the next index.
        while (downloadIterator.Index < (downloadIterator.Count - 1))
        {
            PackageItem nextFile = downloadIterator.Pop();
            if (nextFile != null 
                && !isCached(nextFile))
            {
                //开启下载任务
                CoroutineController.Instance.StartCoroutine(downloadFile(combineURL(nextFile.URI), Application.persistentDataPath));
                return;
            }
            else
            {
                downloadIterator.currentDownloadLength += nextFile.Length;
                // Cached items count as already downloaded: with totalLength 1000 and 250 bytes
                // cached, progress is 250 / 1000 * 0.9 = 0.225.
                content.StepNext(UpdateStep.Download, AsyncOpStep.Processing, downloadIterator.currentDownloadLength / (float)downloadIterator.totalLength * 0.9f, null);
            }
        }

        Install4Update();
    }

    //检查文件是否在cache中
    private bool isCached(PackageItem item)
    {
         //检测是否在cache中
        string fileName = Path.GetFileName(item.URI);
        string entryname = Application.persistentDataPath + "/" + fileName + HunterUpdate.cacheExt;

        if ( config.CacheConfig.ContainsKey(item.Name))
        {
            if ( config.CacheConfig[item.Name].version.ToString() == item.version.ToString() 
                && config.CacheConfig[item.Name].MD5 == item.MD5)
            {
                return true;
            }

            File.Delete(entryname);
        }

        return false;
    }
    
    //下载文件实现
    private System.Collections.IEnumerator downloadFile(string url,string savedir)
    {
        downloader.BeginDownload(url,savedir,onDownloadFile,null,cacheExt);
        yield return null;

        while (downloadIterator.currentDownloadStep != AsyncOpStep.Done)
        {
            if (downloadIterator.currentDownloadStep == AsyncOpStep.Fail)
            {
                content.Step = AsyncOpStep.Fail;
                yield break;
            }
            else
            {
                yield return null;
            }
        }
    }

    //下载文件回调
    private void onDownloadFile(IAsyncOpContent cont)
    {
        downloadIterator.currentDownloadStep = cont.Step;
        if (cont.Step == AsyncOpStep.Done)
        {
            config.CacheConfig[downloadIterator.CurrentItem.Name] = downloadIterator.CurrentItem;
            config.SaveConfigFile(Application.persistentDataPath + PackageConfig.cacheConfigpath, config.CacheConfig);

            if (downloadIterator.Index >= downloadIterator.Count - 1)
            {
                Install4Update();
            }
            else
            {
                download4Update();
            }
        }
        else if (cont.Step == AsyncOpStep.Fail)
        {
            content.StepNext(UpdateStep.Failed, AsyncOpStep.Fail, 0.0f, "Download File "+ cont.Request.Name +"Failed");
        }
        else
        {
            downloadIterator.currentDownloadProgress = cont.Progress;
        }
    }

    //安装热更新内容
    private void Install4Update()
    {
        downloadIterator.ResetItemIndex();
        content.StepNext(UpdateStep.Install, AsyncOpStep.Processing, 0.9f,null);
        while (downloadIterator.Index < downloadIterator.Count)
        {
            PackageItem item = downloadIterator.Pop();
            if (item == null)
            {
                break;
            }
            string file = Application.persistentDataPath + "/" + Path.GetFileName(item.URI);
            File.Delete(file);
            File.Move(file + cacheExt, file);
        }

        config.SaveConfigFile(Application.persistentDataPath + PackageConfig.localConfigPath, config.RemoteConfig);

        content.StepNext(UpdateStep.Successful, AsyncOpStep.Done, 1.0f, null);
    }

    #region tool 

    /// <summary>
    /// 下载文件管理器
    /// </summary>
    private class DownloadIterator
    {
        private PackageItem currentItem;
        /// <summary>
        /// -1 means nothing has been popped yet; Pop increments the index before reading.
        /// </summary>
        private int index = -1;
        private List<PackageItem> items = new List<PackageItem>();

        //下载文件进度
        public ulong currentDownloadLength = 0;

        //当前下载进度
        public float currentDownloadProgress = 0.0f;

        //当前下载步骤
        public AsyncOpStep currentDownloadStep;

        //渐进下载总进度
        public ulong totalLength = 0;

        public PackageItem CurrentItem
        {
            get { return currentItem; }
        }

        //推入更新内容
        public void Push(PackageItem item) 
        {
            items.Add(item);
        }

        //弹出更新内容
        public PackageItem Pop()
        {
            // Past the end, Pop returns null and leaves the index beyond the list.
            index++;
            if (index >= 0 && index < items.Count)
            {
                currentItem = items[index];
            }
            else
            {
                currentItem = null;
            }

            return currentItem;
        }

        //捕获总需要文件总个数
        public int Count
        {
            get { return items.Count; }
        }

        public int Index
        {
            get { return index; }
        }

        public void ResetItemIndex()
        {
            index = -1;
        }
    }
    #endregion

    #region
    private delegate void PushFunc(DownloadIterator dit, List<string> removeList, PackageItem pkgItem);
    private string combineURL(string uri)
    {
        return protocol + "://" + host + ":" + port + "/" + sp + "/" + uri;
    }
    #endregion
}
