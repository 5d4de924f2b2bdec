/*
 * Clone and reset hooks for GameObject resources: each cloned or returned object is deactivated
 * and detached from its parent, so it sits inactive at the scene root.
 */
using UnityEngine;

public class GameObjectCreator : IResourceCreator
{
    public GameObjectCreator(GameObject asset)
        : base(asset)
    {
    }

    protected override void AfterClone(UnityEngine.Object obj)
    {
        GameObject go = obj as GameObject;
        go.SetActive(false);
        go.transform.parent = null;
    }

    protected override void BeforeReset(UnityEngine.Object obj)
    {
        GameObject go = obj as GameObject;
        go.SetActive(false);
        go.transform.parent = null;
        
    }
}
