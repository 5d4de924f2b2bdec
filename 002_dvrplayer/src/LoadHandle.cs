/*
 * Minimal settable request and content types for asynchronous operations; a new content reports
 * Fail with no request until a caller fills it in.
 */
using System;
using UnityEngine;


public class SimpleAsyncOpRequest : IAsyncOpRequest 
{
    private string name;
    public SimpleAsyncOpRequest(string name)
    {
        this.name = name;
    }

    public string Name 
    {
        get { return name; }
    }
    
}

public class SimpleAsyncOpConent : IAsyncOpContent 
{
    public SimpleAsyncOpConent()
    {
        Request = null;
        Step = AsyncOpStep.Fail;
    }
    public IAsyncOpRequest  Request { get; set; }

    public AsyncOpStep Step { get; set; }

    public float Progress { get; set; }

    public string Error { get; set; }
}
