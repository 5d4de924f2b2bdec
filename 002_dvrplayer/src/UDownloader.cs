/*
 * Downloads a URL with Unity's WWW, optionally checks the bytes against an MD5, and writes them to
 * a folder, reporting progress and results through callbacks. BeginDownload registers a task per
 * URL and, for a new task, starts downloadImplement on the ClientDaemon singleton, which in turn
 * starts dohttpRequest to create and await the request. The two coroutines share the task:
 * dohttpRequest reports a request error and sets downloadFail, while downloadImplement polls
 * progress, verifies the bytes and saves them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class DownloadContext : SimpleAsyncOpConent
{
    /// <summary>
    /// Holds the downloaded bytes once the request succeeds; it stays null until then and after a
    /// request error.
    /// </summary>
    public byte[] data;
}


/// <summary>
/// A second request for a URL whose download is still running starts no new download; it only adds
/// its callback to the existing task.
/// </summary>
public class UDownloader : IDownloader
{
    class UDownloadTask
    {
        public WWW www;
        public string saveDirectory;
        public DownloadContext content;
        public bool downloadFail;
        public string MD5;
        public string Ext;
        
        /// <summary>
        /// Every callback added for this URL receives each report for this task.
        /// </summary>
        public event AsyncOpCallback callbacks;
        public void SetState(AsyncOpStep step, float progress, string error = null)
        {
            content.Progress = progress;
            content.Step = step;
            content.Error = error;

            callbacks(content);
        }
        
    }

    /// <summary>
    /// Finished and failed tasks stay here until a new request for the same URL replaces them.
    /// </summary>
    private Dictionary<string, UDownloadTask> tasks = new Dictionary<string, UDownloadTask>();

    public UDownloader()
    {
    }

    public void BeginDownload(string url, string saveDirectory,
         AsyncOpCallback callback, string MD5, string extenion)
    {
        UDownloadTask task;

        if (createDownloadTask(url, saveDirectory, callback, MD5,extenion, out task))
        {
            SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(downloadImplement(task)); 
        }
    }

    /// <summary>
    /// 下载实现
    /// </summary>
    IEnumerator downloadImplement(UDownloadTask task)
    {
        //触发刚开始下载操作
        SingletonMonoBehaviour<ClientDaemon>.Instance.StartCoroutine(dohttpRequest(task));

        // StartCoroutine runs dohttpRequest up to its first yield before returning, so task.www is
        // already assigned when this loop first reads it.
        while (!task.www.isDone)
        {
            if (task.downloadFail)
            {
                task.www.Dispose();
                yield break;
            }
            // Progress is scaled into the range 0 to 0.8, leaving the rest for the save step. A
            // request at 0.5 reports 0.4, and Done reports 1.
            task.SetState(AsyncOpStep.Processing,task.www.progress*0.8f);
            yield return null;
        }

        // A failed response is reported by dohttpRequest.
        if (!string.IsNullOrEmpty(task.www.error))
        {
            task.www.Dispose();
            yield break;
        }

        task.content.data = task.www.bytes;
        task.www.Dispose();

        //md5验证
        if (!string.IsNullOrEmpty(task.MD5))
        {
            string md5 = MD5Helper.CalculateMD5(task.content.data);
            // The hashes are compared as exact strings, so the expected value must match the case
            // and format that MD5Helper.CalculateMD5 produces. On a mismatch, nothing is written.
            if (md5 != task.MD5)
            {
                task.SetState(AsyncOpStep.Fail, 0, String.Format("FileMd5 mismatched ,expect md5 is {0} ,real md5 is {1}", task.MD5, md5));
                yield break;
            }
        }

        //写文件到存储器
        string fullpath = task.saveDirectory+"/"+Path.GetFileName(task.content.Request.Name);//文件全路径名
        
        // The file is named after the last URL segment plus Ext. For example, a URL ending in
        // /data/a.bundle with Ext .tmp is saved as saveDirectory/a.bundle.tmp.
        if (!string.IsNullOrEmpty(task.Ext))
        {
            fullpath += task.Ext;
        }
        
        // An older file is deleted first because FileMode.CreateNew throws when the file already
        // exists.
        if (File.Exists(fullpath))
        {
            File.Delete(@fullpath);
        }

        BinaryWriter stream = new BinaryWriter(File.Open(fullpath, FileMode.CreateNew));

        try
        {
            stream.Write(task.content.data);
            stream.Flush();
        }
        catch (Exception ex)
        {
            stream.Close();
            task.SetState(AsyncOpStep.Fail, 0,ex.ToString());
            yield break;
        }
        stream.Close();

        task.SetState(AsyncOpStep.Done, 1f);
    }

    IEnumerator dohttpRequest(UDownloadTask task)
    {
        task.www = new WWW(task.content.Request.Name);
        yield return task.www;

        if ( !string.IsNullOrEmpty(task.www.error) )
        {
            task.downloadFail = true;
            task.SetState(AsyncOpStep.Fail, 0,task.www.error);
            yield break;
        }
    }
    
    /// <summary>
    /// Returns false with a null task when the URL is still downloading; only a newly created task is
    /// started.
    /// </summary>
    bool createDownloadTask(string url, string saveDirectory, AsyncOpCallback callback, string MD5, string ext,out UDownloadTask task)
    {
        UDownloadTask target = null;
        // A task counts as running only while its Step is Processing, so a done or failed task for
        // the URL is replaced by a fresh one.
        if (tasks.TryGetValue(url, out target) && target.content.Step == AsyncOpStep.Processing)
        {
            target.callbacks += callback;
            task = null;
            
            return false;
        }
        
        UDownloadTask newTask  = new UDownloadTask();
        newTask.callbacks += callback;
        newTask.saveDirectory = saveDirectory;
        tasks[url] = newTask;

        task = newTask;
        task.content = new DownloadContext();
        task.content.Request = new SimpleAsyncOpRequest(url);
        task.content.Step = AsyncOpStep.Processing;
        task.MD5 = MD5;
        task.Ext = ext;

        return true;
    }

}
