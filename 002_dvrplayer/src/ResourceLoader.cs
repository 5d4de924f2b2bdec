/*
 * Loads prefabs and scenes asynchronously through Unity's Resources API and scene loading, with
 * the same public methods as the bundle loader. createLoadTask merges requests for a name that is
 * already loading. loadPrefabImp polls a Resources.LoadAsync request, reports its raw progress and
 * caches a non-null result in prefabs. loadSceneImp polls Application.LoadLevelAsync and reports
 * progress from 0.5 to 1. Each finished or failed load removes its entry from requests, so the
 * next call for that name starts over.
 */
using UnityEngine;

using System;

using System.Collections;
using System.Collections.Generic;

using CoroutineController = SingletonMonoBehaviour<ClientDaemon>;

public class ResourceLoader : IResourceLoader {

    /// <summary>
    /// Stored by Initialize and returned by GCPeriod; it is zero until Initialize is called.
    /// </summary>
    private int gcPeriod ;

    private Dictionary<string, UnityEngine.Object> prefabs = new Dictionary<string,UnityEngine.Object>();

    private Dictionary<string, LoadTask> requests = new Dictionary<string, LoadTask>();

    public int GCPeriod
    {
        get
        {
            return gcPeriod;
        }
    }

    public void Initialize(int gcPeriod)
    {
        this.gcPeriod = gcPeriod;
    }

    /// <summary>
    /// Empty: cached prefabs and pending requests are kept.
    /// </summary>
    public void Release()
    {
    }

    //预设资源加载
    public void LoadPrefab(string resourceName, AsyncOpCallback callback, Type expectType) 
    {
        UnityEngine.Object prefab;
        if ( prefabs.TryGetValue(resourceName,out prefab))
        {
            var content = new LoadContent(new LoadRequest(resourceName));
            if (prefab.GetType() != expectType)
            {
                content.SetState(AsyncOpStep.Fail,0.0f,string.Format("LoadPrefab {0} Failed ,ExpectType is{1},ActualType is{2}",resourceName,expectType.ToString(), prefab.GetType().ToString()));              
                callback(content);
                return;
            }

            content.SetState(AsyncOpStep.Done,1.0f,null);
            content.ResourceObject = prefab;
            callback(content);
        }
        else
        {
            LoadTask task = null;
            if (createLoadTask(resourceName, callback, expectType,out task))
            {
                CoroutineController.Instance.StartCoroutine(loadPrefabImp(task));
            }
            
        }

    }

    //场景资源加载
    public void LoadScene(string sceneName, AsyncOpCallback callback) 
    {
        LoadTask task = null;
        if (createLoadTask(sceneName, callback, null, out task))
        {
            CoroutineController.Instance.StartCoroutine(loadSceneImp(task));
        }  
    }

    /// <summary>
    /// Only the cache entry is dropped; no asset is unloaded.
    /// </summary>
    public void UnloadPrefab(string resourceName) 
    {
        if (prefabs.ContainsKey(resourceName))
        {
            prefabs.Remove(resourceName);
        }
    }

    #region 异步加载实现

    /// <summary>
    /// 绑定的异步任务
    /// </summary>
    private class LoadTask
    {
        public LoadContent content;
        public bool loadFail = false;
        public Type expectType;

        /// <summary>
        /// Filled by the helper coroutines before their first yield, which StartCoroutine reaches
        /// before it returns, so the polling loops can read them at once.
        /// </summary>
        public ResourceRequest rr;
        public AsyncOperation asop;

        public event AsyncOpCallback callbacks;

        /// <summary>
        /// 通知请求
        /// </summary>
        /// <param name="step"></param>
        /// <param name="progress"></param>
        /// <param name="error"></param>
        public void Notice(AsyncOpStep step, float progress, string error)
        {
            content.SetState(step, progress, error);
            callbacks(this.content);
        }
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    private IEnumerator loadSceneImp(LoadTask task)
    {
        //开始场景加载的协同程序
        CoroutineController.Instance.StartCoroutine(sceneLoadCoroutine(task));

        // Activation keeps its default here; progress 0.4 reports 0.7, and Done follows once
        // isDone is true.
        do
        {
            if (task.asop.progress > 0.9f && !task.asop.allowSceneActivation)
            {
                task.asop.allowSceneActivation = true;
            }

            task.Notice(AsyncOpStep.Processing, task.asop.progress * 0.5f + 0.5f,null);
            yield return null;

        } while (!task.asop.isDone);

        task.Notice(AsyncOpStep.Done,1.0f,null);

        requests.Remove(task.content.Request.Name);
    }

    /// <summary>
    /// 加载游戏场景的协同程序
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    private IEnumerator sceneLoadCoroutine(LoadTask task)
    {
        AsyncOperation asop = Application.LoadLevelAsync(task.content.Request.Name);

        task.asop = asop;

        yield return asop;
    }

    /// <summary>
    /// 资源加载的协同程序
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    private IEnumerator resourceLoadCoroutine(LoadTask task)
    {
        // Loads by path relative to a Resources folder, filtered by expectType.
        ResourceRequest rr = Resources.LoadAsync(task.content.Request.Name, task.expectType);
        task.rr = rr;

        yield return rr;
    }

    /// <summary>
    /// 异步加载预设
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    private IEnumerator loadPrefabImp(LoadTask task)
    {
        // rr is assigned before this call returns, so the loop below can poll it immediately.
        CoroutineController.Instance.StartCoroutine(resourceLoadCoroutine(task));

        //判断异步请求是否完成
        while (!task.rr.isDone)
        {
            task.Notice(AsyncOpStep.Processing,task.rr.progress,null);
            yield return null;
        }

        // 三、判断加载的资源是否有效
        if (task.rr.asset == null)
        {
            // A null asset means nothing of that path and type was found; the failure is reported
            // with the last progress value, and nothing is cached.
            task.Notice(AsyncOpStep.Fail,task.rr.progress,string.Format("Load {0} Failed", task.content.Request.Name));
        }
        else
        {
            task.content.ResourceObject = task.rr.asset;
            prefabs.Add(task.content.Request.Name, task.rr.asset);
            task.Notice(AsyncOpStep.Done, 1.0f, null);
        }

        // The request is removed on both outcomes, so a later call can retry a name that failed.
        requests.Remove(task.content.Request.Name);
    }
    #endregion

    /// <summary>
    /// The first request of a name registers a new task and returns true. Later requests only add
    /// their callback and return false with task set to null, sharing the first caller's
    /// expectType.
    /// </summary>
    private bool createLoadTask(string name, AsyncOpCallback callback, Type expectType, out LoadTask task)
    {
        LoadTask loadTask;
        if ( requests.TryGetValue(name,out loadTask))
        {
            task = null;
            loadTask.callbacks += callback;
            return false;
        }
        else
        {
            loadTask = new LoadTask();
            loadTask.callbacks += callback;
            loadTask.content = new LoadContent(new LoadRequest(name));
            loadTask.expectType = expectType;
            requests.Add(name, loadTask);
            task = loadTask;
            return true;
        }
    }
}
