using UnityEngine;

public static class ToolCompents
{
    /// <summary>
    /// Takes a child path such as "a/b", or a name searched at any depth; null when nothing matches.
    /// </summary>
    public static GameObject FindChild(GameObject parent, string name)
    {
        Transform child = Utility.FindInChildByName(parent.transform, name);
        if (child == null)
        {
            return null;
        }
        return child.gameObject;
    }

    /// <summary>
    /// The object must be active and exist, or this throws.
    /// </summary>
    public static T GetComponent<T>(string objectName) where T : Component
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }
}
