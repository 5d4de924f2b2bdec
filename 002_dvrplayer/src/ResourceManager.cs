/*
 * Synchronously loads GameObject prefabs from Resources and hands out instances through one
 * GameObjectPool per prefab. A path maps to its prefab in prefabs, and the prefab maps to its pool
 * in pools, so LoadPrefabSync must succeed for a path before CreateInstance or ReleaseInstance can
 * use it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源管理器
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
    /// <summary>
    /// 物体缓冲池
    /// </summary>
    private Dictionary<GameObject, GameObjectPool> pools = new Dictionary<GameObject, GameObjectPool>();
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// [同步]加载一个资源池
    /// </summary>
    ///  <param name="path">资源路径</param>
    ///  <param name="poolSize">初始化缓冲池大小</param>
    ///  <param name="parent">实例化后节点父对象</param>
    ///  <param name="mode">缓冲池增加模式</param>
    /// <returns>是否成功</returns>
    public bool LoadPrefabSync(string path, int poolSize, Transform parent,PoolIncreaseMode mode = PoolIncreaseMode.One)
    {
        // A path that is already loaded returns true at once, and its pool keeps the size and
        // parent from the first call.
        if (!prefabs.ContainsKey(path))
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Log.Error(string.Format("ResourceManager.LoadPrefab Failed ,No Resource found ,Resource Path :{0}", path));
                return false;
            }

            prefabs.Add(path, prefab);

            Log.Infor(string.Format("ResourceManager.LoadPrefab Successful ,Resource Path :{0}", path));

            GameObjectPool objectPool = new GameObjectPool();
            objectPool.Initialize(prefab, parent, poolSize);

            pools[prefab] = objectPool;
        }

        return true;
    }

    /// <summary>
    /// [同步]卸载预设
    /// </summary>
    /// <param name="path">预设路径</param>
    /// <returns></returns>
    public void UnloadPrefabSync(string path)
    {
        GameObject prefab = null;
        if (prefabs.TryGetValue(path, out prefab))
        {
            pools.Remove(prefab);
            prefabs.Remove(path);

            // Both map entries are removed first, so this manager no longer holds the prefab when
            // UnloadUnusedAssets runs.
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// 获取
    /// </summary>
    /// <typeparam name="T">类型限制</typeparam>
    /// <param name="path">预设路径</param>
    /// <returns>预设对象</returns>
    public T CreateInstance<T>(string path) where T : class
    {
        GameObject prefab;
        if (prefabs.TryGetValue(path, out prefab))
        {
            GameObjectPool pool;
            pools.TryGetValue(prefab, out pool);
            // The pooled object is cast with as, so T must be GameObject or one of its base types;
            // any other T gets null.
            return pool.Alloc() as T;
        }

        // Unknown paths return null without loading anything.
        return null;
    }

    /// <summary>
    /// 释放
    /// </summary>
    /// <param name="path">预设路径</param>
    /// <param name="instance">释放对象</param>
    public void ReleaseInstance(string path, GameObject instance)
    {
        GameObject prefab;
        if (prefabs.TryGetValue(path, out prefab))
        {
            GameObjectPool pool;
            pools.TryGetValue(prefab, out pool);
            // Unknown paths are ignored, and the instance is left as it is.
            pool.Release(instance);
        }
    }

    /// <summary>
    /// 是否有指定预设
    /// </summary>
    /// <param name="path">预设路径</param>
    /// <returns>是否存在</returns>
    public bool HasPrefab(string path)
    {
        return prefabs.ContainsKey(path);
    }

    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
        // Destroys the inactive instances held by every pool, then forgets all prefabs and pools.
        foreach (var pool in pools.Values)
        {
            pool.Clear();
        }

        prefabs.Clear();
        pools.Clear();
    }
}
