/*
 * Request and result types for asset loads: LoadRequest names the resource by its path, and
 * LoadContent carries the step, progress, error and loaded object that loaders pass to callbacks.
 */
using UnityEngine;

public class LoadRequest : IAsyncOpRequest 
{
    public string ResourcePath;

    public LoadRequest(string resourcepath)
    {
        ResourcePath = resourcepath;
    }

    public string Name 
    {
        get { return ResourcePath; }
    }

}

public class LoadContent : IAsyncOpContent
{
    private LoadRequest request;
   
    private float progress;
   
    private string error;

    private AsyncOpStep step = AsyncOpStep.Processing;

    public LoadContent(IAsyncOpRequest request)
    {
        // The request is cast with as, so a request of any other type leaves Request null.
        this.request = request as LoadRequest;
    }

    public IAsyncOpRequest Request
    {
        get
        {
            return request;
        }
    }

    public AsyncOpStep Step
    {
        get 
        {
            return step;
        }
    }

    public float Progress 
    {
        get
        {
            return progress;
        }
    }

    public string Error 
    {
        get
        {
            return error;
        }
    }

    public Object ResourceObject
    {
        get;
        set;
    }

    /// <summary>
    /// All three values change together, so a success call with a null error clears any earlier
    /// error.
    /// </summary>
    public void SetState(AsyncOpStep step,float progress,string error)
    {
        this.step = step;
        this.progress = progress;
        this.error = error;
    }
}
