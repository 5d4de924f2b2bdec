/*
 * Keeps reusable T objects on a stack. The constructor fills it with capacity objects, made by
 * createFunc, or by new T() when createFunc is null. create pops one, first growing the stack when
 * it is empty. release pushes an object back and then runs the optional reset callback on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Pool<T> where T : class,new()
{
    private PoolIncreaseMode mode;
    private createFunction<T> createFunc;
    private resetFunction<T> resetFunc;
    private Stack<T> pool;
    /// <summary>
    /// In Double mode this is the batch size of the next growth, and it doubles after each one.
    /// </summary>
    private int capacity;

    public Pool(createFunction<T> createFunc, resetFunction<T> resetFunc, int capacity, PoolIncreaseMode mode)
    {
        this.mode = mode;
        this.createFunc = createFunc;
        this.resetFunc = resetFunc;
        this.capacity = capacity;
        pool = new Stack<T>();
        createObjects(capacity);
    }

    public Pool(createFunction<T> createFunc,int capacity, PoolIncreaseMode mode)
    {
        this.mode = mode;
        this.createFunc = createFunc;
        this.resetFunc = null;
        this.capacity = capacity;
        pool = new Stack<T>();
        createObjects(capacity);
    }

    public int Capacity
    {
        get { return capacity; }
    }

    public int Count
    {
        get { return pool.Count; }
    }

    private void createObjects(int count)
    {
        for (int i = 0; i < count; i++)
        {
            T ele;
            if (createFunc != null)
            {
                ele = createFunc();
            }
            else
            {
                ele = new T();
            }
            pool.Push(ele);
        }
    }

    public T create()
    {
        //如果不够则：创建新对象，费时
        if (pool.Count <= 0)
        {
            if (mode == PoolIncreaseMode.One)
            {
                createObjects(1);
            }
            else if (mode == PoolIncreaseMode.Double)
            {
                // Starting at 4, an empty pool gains 4 objects and capacity becomes 8; the next
                // growth adds 8 and capacity becomes 16. A capacity of 0 makes nothing.
                createObjects(capacity);
                capacity = capacity << 1;               //翻倍
            }
        }
        if (pool.Count > 0)
        {
            return pool.Pop();
        }
        // Reached only when growth made nothing: a mode other than One or Double, or Double with
        // capacity 0.
        return null;
    }

    /// <summary>
    /// 回收对象
    /// </summary>
    /// <param name="obj"></param>
    public void release(T obj)
    {
        if (obj != null)
        {
            pool.Push(obj);
            if (resetFunc != null)
            {
                resetFunc(obj);
            }
        }
    }
}
