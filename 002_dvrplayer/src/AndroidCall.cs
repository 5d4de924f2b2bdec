/*
 * Wraps Android Java calls in four forms, static or instance and with or without a result, all
 * with the same null guard and catch-and-log. Create has neither.
 */
using System;
using UnityEngine;

/// <summary>
/// Calls into the Android app. A call on a null object does nothing; a failed call is logged. Either
/// way, and when the app returns null, a ref result keeps the value the caller preset.
/// </summary>
public static class AndroidCall
{
    public static AndroidJavaObject Create(string className)
    {
        // With no try block here, whatever the constructor throws reaches the caller.
        return new AndroidJavaObject(className);
    }

    public static void CallStaticMethod(AndroidJavaObject o, string method, params object[] args)
    {
        if (o == null)
        {
            return;
        }
        try
        {
            // Calls a static method of the object's Java class.
            o.CallStatic(method, args);
        }
        catch (Exception e)
        {
            // Only the method name is logged. A void call gives its caller no sign that it failed.
            Debug.LogError("AndroidCall " + method + ": " + e.Message);
        }
    }

    public static void CallStaticMethod<T>(ref T result, AndroidJavaObject o, string method, params object[] args)
    {
        if (o == null)
        {
            return;
        }
        try
        {
            T value = o.CallStatic<T>(method, args);
            // A value type T always passes this check, so it is always written on success. For a
            // reference type, a Java null leaves the preset in place.
            if (value != null)
            {
                result = value;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("AndroidCall " + method + ": " + e.Message);
        }
    }

    public static void CallObjectMethod(AndroidJavaObject o, string method, params object[] args)
    {
        if (o == null)
        {
            return;
        }
        try
        {
            // Calls an instance method on the object itself.
            o.Call(method, args);
        }
        catch (Exception e)
        {
            Debug.LogError("AndroidCall " + method + ": " + e.Message);
        }
    }

    public static void CallObjectMethod<T>(ref T result, AndroidJavaObject o, string method, params object[] args)
    {
        if (o == null)
        {
            return;
        }
        try
        {
            T value = o.Call<T>(method, args);
            if (value != null)
            {
                result = value;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("AndroidCall " + method + ": " + e.Message);
        }
    }
}
