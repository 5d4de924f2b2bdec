using UnityEngine;

/// <summary>
/// Base class for creators that clone a source asset. Subclasses hook in after cloning and before
/// reset.
/// </summary>
public abstract class IResourceCreator {

    protected Object resource;

    /// <summary>
    /// 资源的 Type
    /// </summary>
    public System.Type ResourceType
    {
        // This is the type of the source asset, not of its clones.
        get { return resource.GetType(); }
    }
    
    public IResourceCreator(Object resource)
    {
        this.resource = resource;
    }

    /// <summary>
    /// 克隆出来一个body，可以用来玩游戏中的方法了。
    /// </summary>
    /// <returns></returns>
    public Object Clone()
    {
        Object clonedObj = GameObject.Instantiate(resource);
        AfterClone(clonedObj);
        return clonedObj;
    }

    /// <summary>
    /// 回收资源，回到Pool中。
    /// </summary>
    /// <param name="resource"></param>
    public void Reset(Object resource)
    {
        // Only the hook runs here. The object is not stored anywhere.
        BeforeReset(resource);
    }

    /// <summary>
    /// 在克隆之后需要做什么（在子类中实现）
    /// </summary>
    /// <param name="obj"></param>
    protected virtual void AfterClone(Object obj)
    {
    }

    /// <summary>
    /// 在回收前需要做什么（在子类中实现）
    /// </summary>
    /// <param name="obj"></param>
    protected virtual void BeforeReset(Object obj)
    {
    }

}
