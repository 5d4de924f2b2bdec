/*
 * Two single-instance base classes kept in static fields per T. Singleton<T> builds a plain object
 * on first access to Instance. SingletonMonoBehaviour<T> first looks for an existing component in
 * the scene, otherwise creates one on a new GameObject kept across scene loads. Components also
 * claim the slot in Awake, destroy later duplicates, and clear it when destroyed or on quit.
 */
using UnityEngine;
using System;

public abstract class Singleton<T> where T : class,new()
{
    private static T instance = null;

    protected Singleton()
    {
    }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                Create();
            }
            return instance;

        }

    }

    public static bool IsValid
    {
        get
        {
            return instance != null;
        }
    }

    /// <summary>
    /// Does nothing if an instance already exists, so repeated calls keep the first object.
    /// </summary>
    public static void Create()
    {
        if (instance == null)
        {
            instance = Activator.CreateInstance<T>();
        }
    }

    /// <summary>
    /// Only drops the static reference; the next Instance access builds a fresh T.
    /// </summary>
    public static void Destroy()
    {
        instance = null;
    }
}




public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : UnityEngine.Component
{
    public abstract void Initialize();

    private static T instance = null;

    public static bool IsValid
    {
        get
        {
            return instance != null;
        }
    }

    public static T Instance
    { 
		get
		{
			if (instance == null)
			{
				// Prefers a component already in the scene before creating one.
				instance = FindObjectOfType(typeof(T)) as T;
				if (instance == null)
				{
					Log.Infor("SingletonMonoBehaviour create singleton. type=" + typeof(T).ToString());
					// AddComponent runs Awake on the new component, which stores it and calls
					// Initialize before this assignment.
					instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
					DontDestroyOnLoad(instance.gameObject);
				}
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// The first component to wake keeps the slot; any later one destroys its whole GameObject, not
	/// only the component.
	/// </summary>
	public virtual void Awake()
	{
        if (instance == null)
		{
			instance = this as T;
			Initialize();
			DontDestroyOnLoad(instance.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	
	protected virtual void OnDestroy()
	{
        // Only the registered instance clears the slot, so destroying a duplicate leaves the
        // singleton intact.
        if (instance == this as T)
		{
			Log.Infor("SingletonMonoBehaviour destroy singleton. type=" + typeof(T).ToString());
			instance = null;
		}
	}
}
