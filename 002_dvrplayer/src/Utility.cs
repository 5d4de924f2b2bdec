/*
 * Transform lookup helpers, and a button click hookup that relies on them.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Utility
{
    /// <summary>
    /// 按路径逐级查找子节点，如 "a/b/c"
    /// </summary>
    public static Transform FindInChildrenByPath(Transform parent, string path)
    {
        Transform found = null;
        // Walks one level per path segment and takes the first direct child whose name matches
        // exactly. For "a/b/c" it needs a child a, its child b, and b's child c. A null parent, an
        // empty path or any unmatched segment returns null.
        if (parent != null && !string.IsNullOrEmpty(path))
        {
            Transform current = parent;
            string[] names = path.Split('/');
            int level = 0;
            for (; level < names.Length; level++)
            {
                bool matched = false;
                for (int i = 0; i < current.childCount; i++)
                {
                    Transform child = current.GetChild(i);
                    if (names[level] == child.name)
                    {
                        current = child;
                        matched = true;
                        break;
                    }
                }
                if (!matched)
                {
                    break;
                }
            }
            if (level >= names.Length)
            {
                found = current;
            }
        }
        return found;
    }

    /// <summary>
    /// 递归查找名字匹配的子节点
    /// </summary>
    public static Transform FindInChildByName(Transform parent, string childName)
    {
        // Checks direct children first, then searches each child's subtree in order, depth first,
        // and returns the first match or null. parent must not be null.
        Transform child = parent.FindChild(childName);
        if (child == null)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                child = FindInChildByName(parent.GetChild(i), childName);
                if (child != null)
                {
                    break;
                }
            }
        }
        return child;
    }

    /// <summary>
    /// 注册按钮点击事件
    /// </summary>
    public static GameObject RegisterButtonClickEvent(Transform parent, string buttonName, EventTriggerListener.VoidDelegate OnClick)
    {
        // The button must exist under parent, or .gameObject throws. Assigning onClick replaces
        // any handler set before.
        GameObject buttonObj = FindInChildByName(parent, buttonName).gameObject;
        Button button = buttonObj.GetComponent<Button>();
        EventTriggerListener.Get(buttonObj).onClick = OnClick;
        return buttonObj;
    }
}
