/*
 * Holds a single gaze-event registration: a GameObject name and optional click, enter and leave
 * method names, keyed by the class constants, together with their parameter arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeadEvent : MonoBehaviour {

    public const string GAMEOBJ_NAME = "gameobject_name";
    public const string METHOD_CLICK = "OnClick";
    public const string METHOD_ENTER = "OnEnter";
    public const string METHOD_LEAVE = "OnLeave";

    private Dictionary<string, string> eventDict = new Dictionary<string, string>();

    private object[] clickParams;
    private object[] enterParams;
    private object[] leaveParams;

    public bool IsTrigger { get; set; }

    /// <summary>
    /// Clear runs first, so each call replaces the previous registration instead of adding to it. A
    /// null method name leaves its key absent, while the object name is stored even when it is
    /// null.
    /// </summary>
    public void AddEventDict(string gameobjectName, string onClickMethod, string onEnterMethod, string onLeaveMethod, object[] onClickParams, object[] onEnterParams, object[] onLeaveParams)
    {
        eventDict.Clear();
        eventDict.Add(GAMEOBJ_NAME, gameobjectName);
        if (onClickMethod != null) eventDict.Add(METHOD_CLICK, onClickMethod);
        if (onEnterMethod != null) eventDict.Add(METHOD_ENTER, onEnterMethod);
        if (onLeaveMethod != null) eventDict.Add(METHOD_LEAVE, onLeaveMethod);

        clickParams = onClickParams;
        enterParams = onEnterParams;
        leaveParams = onLeaveParams;
    }
}
