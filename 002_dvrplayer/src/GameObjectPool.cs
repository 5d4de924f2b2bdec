/*
 * Keeps inactive instances of one prefab on a stack under a fixed parent. Initialize pre-creates
 * instances, and Alloc pops and activates one, creating a new instance when the stack is empty.
 * Release reparents, deactivates and pushes an instance back. Clear destroys only the instances
 * that are in the stack at the time.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 对象池
/// </summary>
public class GameObjectPool
{

    private GameObject prefab = null;

    private Transform parent = null;

    private Stack<GameObject> pool = new Stack<GameObject>();




    /// <summary>
    /// 创建一个物体并且添加到池里
    /// </summary>
    private void create()
    {
        GameObject obj = GameObject.Instantiate(prefab);

        //保证物体继承原始预制的父对象
        obj.transform.parent = parent;

        // The local transform is reset after reparenting, so each instance starts at the parent's
        // origin with unit scale.
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localPosition = Vector3.zero;

        obj.SetActive(false);

        pool.Push(obj);
    }

    /// <summary>
    /// 从池中申请一个对象
    /// </summary>
    /// <returns></returns>
    public GameObject Alloc()
    {
        // An empty pool grows by one instance, so Alloc does not return null while a prefab is
        // set.
        if (pool.Count <= 0)
        {
            create();
        }

        GameObject target = pool.Pop();
        target.SetActive(true);

        return target;
    }


    /// <summary>
    /// 从池中申请一个对象,并且指定对象类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T Alloc<T>() where T : Component
    {
        // Returns null when the allocated object has no T component; the object still counts as
        // allocated.
        return Alloc().GetComponent<T>();
    }

    /// <summary>
    /// 释放池中对象
    /// </summary>
    /// <param name="obj"></param>
    public void Release(GameObject obj)
    {
        obj.transform.parent = parent;

        obj.SetActive(false);

        pool.Push(obj);
    }

    /// <summary>
    /// 初始化池
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="parent"></param>
    /// <param name="initSize"></param>
    public void Initialize(GameObject prefab, Transform parent,int initSize)
    {
        this.prefab = prefab;
        this.parent = parent;

        for (int i = 0; i < initSize; i++)
        {
            create();
        }
    }

    /// <summary>
    /// 清空池
    /// </summary>
    public void Clear()
    {
        prefab = null;
        foreach (GameObject obj in pool)
        {
            GameObject.Destroy(obj);
        }
        pool.Clear();
    }
}
