/*
 * Loads prefabs and scenes asynchronously from asset bundles, running each load as a coroutine on
 * the shared ClientDaemon singleton. Every public load goes through createLoadTask, which merges
 * repeated requests for one name into a single LoadTask. loadPrefabImp or loadSceneImp then runs
 * loadBundle, which loads dependency bundles through loadDependAB and the main bundle through
 * loadFile, and then extracts the asset or scene. Progress runs from 0 to 0.5 while downloading
 * and from 0.5 to 1 while extracting. Loaded prefabs are cached in prefabs, dependency bundles
 * stay in bundles, and Release cancels pending loads and empties everything.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;

using CoroutineController = SingletonMonoBehaviour<ClientDaemon>;

//AB包加载
public class AssetBundleLoader : IResourceLoader
{
    //GC回收间隔
    private int gcPeriod = 300000; //毫秒

    //保存所有资源请求
    private Dictionary<string, AssetBundleLoader.LoadTask> requests = new Dictionary<string,LoadTask>();

    //保存加载预设
    private Dictionary<string, UnityEngine.Object> prefabs = new Dictionary<string, UnityEngine.Object>();

    //资源——Bundler映射表
    private Dictionary<string, string> asetBundleMap = new Dictionary<string, string>();

    //保存已加载Bundle
    private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    //AB包依赖表
    private Dictionary<string, List<string>> depends = new Dictionary<string, List<string>>();

    //正在请求依赖的ab包
    private Dictionary<string, DependLoadTask> dependsLoadTasks = new Dictionary<string, DependLoadTask>();

    /// <summary>
    /// Returns the period in milliseconds set by Initialize, or 300000 if Initialize was never
    /// called.
    /// </summary>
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
    /// Marks every pending task cancelled and notifies its callbacks with Cancel before clearing
    /// requests, so running coroutines see isCancel at their next check and stop. Cached prefabs go
    /// through unloadObject, and each kept bundle is unloaded with Unload(false), which leaves
    /// objects already taken from it alive.
    /// </summary>
    public void Release()
    {
        //通知所有请求已经取消
        foreach (var request in requests.Values )
        {
            request.isCancel = true;
            request.Notice(AsyncOpStep.Cancel,0.0f,null);
        }
        requests.Clear();

        //释放已加载资源
        foreach (var obj in prefabs.Values)
        {
            unloadObject(obj);
        }
        prefabs.Clear();
        asetBundleMap.Clear();
        foreach (var bundle in bundles.Values)
        {
            bundle.Unload(false);
        }
        bundles.Clear();
    }

    /// <summary>
    /// A cache hit answers synchronously: the callback runs before this method returns, with Done
    /// and the cached object, or with Fail when the cached object's exact type differs from
    /// expectType, so a subclass also counts as a mismatch. A miss starts loadPrefabImp only for
    /// the first request of a name; later callers are attached to the running task.
    /// </summary>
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

    /// <summary>
    /// Scenes are never cached, so each call made after the previous load of that name has finished
    /// starts a new bundle download.
    /// </summary>
    public void LoadScene(string sceneName, AsyncOpCallback callback) 
    {
        LoadTask task = null;
        if (createLoadTask(sceneName, callback, null, out task))
        {
            CoroutineController.Instance.StartCoroutine(loadSceneImp(task));
        }  
    }

    /// <summary>
    /// Names not in the cache are ignored, including names whose load is still running.
    /// </summary>
    public void UnloadPrefab(string resourceName)
    {
        UnityEngine.Object prefab;
        if ( prefabs.TryGetValue(resourceName,out prefab))
        {
            prefabs.Remove(resourceName);
            unloadObject(prefab);
        }
    }

    /// <summary>
    /// State shared by the coroutines of one load. Each stage polls the loadFail and isCancel
    /// flags, and the helper coroutines fill in www, abRequest and op before the caller's wait loop
    /// reads them.
    /// </summary>
    private class LoadTask
    {
        public LoadContent content;
        public WWW www;
        public Type expectType;
        public AssetBundleRequest abRequest;
        public bool loadFail = false;
        public bool isCancel = false;
        public AsyncOperation op;
        public event AsyncOpCallback callbacks;
        /// <summary>
        /// Every callback attached through createLoadTask receives the same LoadContent, so all
        /// callers see the same step, progress and error.
        /// </summary>
        public void Notice(AsyncOpStep step,float progress,string error)
        {
            content.SetState(step,progress,error);
            callbacks(this.content);
        }
    }

    /// <summary>
    /// Tracks one in-flight download of a dependency bundle that several loads can share; reference
    /// counts the loads waiting on it and starts at 1 for the load that began the download.
    /// </summary>
    private class DependLoadTask
    {
        public AsyncOpStep step = AsyncOpStep.Processing;
        public string name;
        public int reference = 1;
    }

    /// <summary>
    /// Runs three stages in order: bundle download, asset extraction and caching. After each stage,
    /// a failure or cancellation removes the request and stops, so no partial result is cached.
    /// </summary>
    private IEnumerator loadPrefabImp(LoadTask task)
    {
        yield return CoroutineController.Instance.StartCoroutine(loadBundle(task));
        if (task.loadFail || task.isCancel)
        {
            requests.Remove(task.content.Request.Name);
            yield break;
        }
        
        string resourceName = task.content.Request.Name;

        // The bundle is read out before the WWW is disposed, so it stays usable for the asset
        // load.
        AssetBundle bundle = task.www.assetBundle;
        task.www.Dispose();
        // StartCoroutine runs loadAssetFromBundle up to its first yield, which assigns
        // task.abRequest, so the loop below can read it at once.
        Coroutine assetLoad = CoroutineController.Instance.StartCoroutine(loadAssetFromBundle(resourceName, bundle, task.expectType,task));
        while (!task.abRequest.isDone ) 
        {
            if (task.loadFail || task.isCancel)
            {
                bundle.Unload(false);
                requests.Remove(resourceName);
                yield break;
            }
            // Extraction fills the upper half of the progress range: abRequest.progress 0.4
            // reports 0.4 * 0.5 + 0.5 = 0.7.
            task.Notice(AsyncOpStep.Processing,task.abRequest.progress * 0.5f + 0.5f,null);
            yield return null;
        }
        //等资源检查完成，失败或取消则不缓存
        yield return assetLoad;
        if (task.loadFail || task.isCancel)
        {
            bundle.Unload(false);
            requests.Remove(resourceName);
            yield break;
        }
        task.content.ResourceObject = task.abRequest.asset;
        // The object is cached before Done is sent, so a callback that calls LoadPrefab again for
        // this name gets the cached object.
        prefabs.Add(resourceName,task.content.ResourceObject);
        task.Notice(AsyncOpStep.Done,1.0f,null);
        // Unload(false) releases the bundle but keeps the extracted asset that was just cached.
        bundle.Unload(false);
        requests.Remove(resourceName);
    }

    /// <summary>
    /// Uses the same download stage as prefabs, then loads the scene by name with activation held
    /// back until loading reaches 0.9.
    /// </summary>
    private  IEnumerator loadSceneImp(LoadTask task)
    {
        yield return CoroutineController.Instance.StartCoroutine(loadBundle(task));
        if (task.loadFail || task.isCancel)
        {
            requests.Remove(task.content.Request.Name);
            yield break;
        }

        // The started coroutine sets task.op and disables allowSceneActivation before its first
        // yield, so op is ready for the loop below.
        CoroutineController.Instance.StartCoroutine(loadSceneFromBundle(task));
        do
        {
            // Unity holds scene progress at 0.9 while activation is disabled; turning activation
            // on here lets the load finish and isDone become true. A progress of 0.9 is reported
            // as 0.95.
            if (task.op.progress >= 0.9f && !task.op.allowSceneActivation)
            {
                task.op.allowSceneActivation = true;
            }
            task.Notice(AsyncOpStep.Processing,task.op.progress * 0.5f + 0.5f,null);
            yield return null;
        } while (!task.op.isDone);

        // The WWW still holds the bundle at this point; the bundle is unloaded and the WWW
        // disposed only after the callbacks have been told Done.
        task.content.ResourceObject = task.www.assetBundle.mainAsset;
        task.Notice(AsyncOpStep.Done,1.0f,null);
        task.www.assetBundle.Unload(false);
        task.www.Dispose();
        requests.Remove(task.content.Request.Name);
    }

    private IEnumerator loadBundle(LoadTask task)
    {
        string resourceName = task.content.Request.Name;
        string bundleName = null; 
        if (!asetBundleMap.TryGetValue(resourceName,out bundleName))
        {
            //找不到该ab包，通知请求
            task.Notice(AsyncOpStep.Fail, 0.0f, string.Format("{0} can't be found", resourceName));
            task.loadFail = true;
            yield break;
        }

        List<string> dependBundles;
        if ( depends.TryGetValue(bundleName,out dependBundles))
        {
            List<Coroutine> coroutines = new List<Coroutine>();
            foreach (var dependName in dependBundles)
            {
                // Dependencies already in bundles are skipped; each missing one gets its own
                // coroutine, which may join a download that another task started.
                if ( bundles.ContainsKey(dependName))
                {
                }
                else
                {
                    coroutines.Add(CoroutineController.Instance.StartCoroutine(loadDependAB(dependName,task)));
                }
            }

            // The coroutines run concurrently, so yielding them one after another waits until all
            // of them have ended.
            foreach (var c in coroutines)
            {
                yield return c;
            }

            // loadDependAB sets loadFail when any dependency fails, so one failed dependency fails
            // the whole load.
            if (task.loadFail)
            {
                task.Notice(AsyncOpStep.Fail, 0.0f, string.Format("{0} depend bundles can't be loaded", bundleName));
                yield break;
            }
        }

        // loadFile assigns task.www before its first yield, so the loop below can poll it right
        // away.
        Coroutine fileLoad = CoroutineController.Instance.StartCoroutine(loadFile(task, bundleName));
        while (!task.www.isDone)
        {
            if (task.loadFail || task.isCancel)
            {
                yield break;
            }
            task.Notice(AsyncOpStep.Processing,task.www.progress * 0.5f,null);
            yield return null;
        }
        //等下载结果检查完成
        yield return fileLoad;
        // On failure the WWW is disposed here; on success it is kept for the caller, which reads
        // the bundle from it.
        if (task.loadFail)
        {
            task.www.Dispose();
        }
    }

    /// <summary>
    /// The first task that needs a dependency creates the shared DependLoadTask, downloads the
    /// bundle and stores it. Later tasks increment reference and poll the shared step each frame
    /// until it is Done or has failed. Each path ends with exactly one releaseDependTask call, so
    /// the entry is dropped once its last user is finished.
    /// </summary>
    private IEnumerator loadDependAB(string name, LoadTask task)
    {
        DependLoadTask abdTask;
        if ( !dependsLoadTasks.TryGetValue(name,out abdTask))
        {
            abdTask = new DependLoadTask();
            abdTask.name = name;
            dependsLoadTasks.Add(name, abdTask);

            // The dependency name itself is passed to WWW as the URL.
            WWW www = new WWW(name);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                task.loadFail = true;
                abdTask.step = AsyncOpStep.Fail;
                www.Dispose();
                releaseDependTask(abdTask);
                yield break;
            }

            abdTask.step = AsyncOpStep.Done;
            // The bundle stays in bundles for the loader's lifetime, so later loads skip it; only
            // Release unloads it.
            bundles.Add(name, www.assetBundle);
            www.Dispose();

            releaseDependTask(abdTask);
        }
        else
        {
            abdTask.reference += 1;
            while (abdTask.step != AsyncOpStep.Done)
            {
                // Waiters see the failure through the shared object even after the task that
                // started the download has released its reference.
                if (abdTask.step == AsyncOpStep.Fail || abdTask.step == AsyncOpStep.Cancel)
                {
                    task.loadFail = true;
                    releaseDependTask(abdTask);
                    yield break;
                }
                yield return null;
            }

            releaseDependTask(abdTask);
        }
    }

    /// <summary>
    /// Removes the shared entry when the count reaches zero; a later request for that name then
    /// starts a new download unless the bundle was stored in bundles.
    /// </summary>
    private void releaseDependTask(DependLoadTask depTask)
    {
        depTask.reference -= 1;
        if (depTask.reference <= 0)
        {
            dependsLoadTasks.Remove(depTask.name);
        }
    }

    /// <summary>
    /// Loads the asset by name and expected type from the bundle and publishes the request through
    /// task.abRequest. A null asset, or one whose exact type differs from expectType, marks the
    /// task failed and sends Fail.
    /// </summary>
    private IEnumerator loadAssetFromBundle(string name,AssetBundle bundle,Type expectType,LoadTask task)
    {
        AssetBundleRequest abRequest = bundle.LoadAssetAsync(name,expectType);
        task.abRequest = abRequest;
        yield return abRequest;
        if (abRequest.asset == null)
        {
            task.loadFail = true;
            task.Notice(AsyncOpStep.Fail, 0.0f, string.Format("Load {0} Failed", name));
        }
        else
        {
            if (expectType != abRequest.asset.GetType())
            {
                task.loadFail = true;
                task.Notice(AsyncOpStep.Fail,0.0f,string.Format("Load {0} Failed ,ExpectType is {1},ActualType is {2}", name,expectType.ToString(),abRequest.asset.GetType().ToString()));
            }
        }
    }
    
    private IEnumerator loadSceneFromBundle(LoadTask task)
    {
        AsyncOperation asop = Application.LoadLevelAsync(task.content.Request.Name);
        task.op = asop;
        // Activation is disabled before the first yield, so loadSceneImp decides when the scene is
        // switched in.
        asop.allowSceneActivation = false;
        yield return asop;
    }

    /// <summary>
    /// Downloads the main bundle by its mapped name. A WWW error marks the task failed, notifies
    /// the callbacks and removes the request here.
    /// </summary>
    private IEnumerator loadFile(LoadTask task, string bundleName)
    {
        WWW www = new WWW(bundleName);
        task.www = www;
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            task.loadFail = true;
            task.Notice(AsyncOpStep.Fail,0.0f,www.error);
            requests.Remove(task.content.Request.Name);
            yield break;
        }
    }
    
    /// <summary>
    /// Returns true with a new, registered task only for the first request of a name. Otherwise it
    /// adds the callback to the pending task, sets task to null and returns false, so the caller
    /// starts no second coroutine; merged callers share the first caller's expectType.
    /// </summary>
    private bool createLoadTask(string name,AsyncOpCallback callback,Type expectType,out LoadTask task)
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

    /// <summary>
    /// GameObjects cannot be unloaded one by one, so they are freed by a full UnloadUnusedAssets
    /// pass. TextAsset and AudioClip are unloaded directly, and any other type is left as it is.
    /// </summary>
    private void unloadObject(UnityEngine.Object obj)
    {
        if (obj.GetType() == typeof(GameObject))
        {
            Resources.UnloadUnusedAssets();
        }
        else if (obj.GetType() == typeof(TextAsset))
        {
            Resources.UnloadAsset(obj);
        }
        else if (obj.GetType() == typeof(AudioClip))
        {
            Resources.UnloadAsset(obj);
        }
    }
}
