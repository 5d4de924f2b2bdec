/*
 * EventSystem input module driven by gaze rather than a pointer. SetTargetObject sends enter or
 * exit events and tracks the single current target. Process, run by the EventSystem, turns a
 * pending InputManager.Tap into a click on that target. Its state is static, so the instance that
 * ran Awake last serves every call.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VRInputModule : BaseInputModule
{
    public static GameObject targetObject;

    private static VRInputModule _singleton;

    void Awake()
    {
        _singleton = this;
    }

    public override void Process()
    {
        // With no target, Tap stays pending until a target is set.
        if (targetObject == null)
            return;
        if (InputManager.Tap)
        {
            PointerEventData eventData = new PointerEventData(_singleton.eventSystem);
            eventData.pointerEnter = targetObject;

            ExecuteEvents.Execute<IPointerClickHandler>(targetObject, eventData, ExecuteEvents.pointerClickHandler);
            // Clearing the flag here makes each tap produce exactly one click.
            InputManager.Tap = false;
        }
    }

    /// <summary>
    /// Any pointerId reports as over an object whenever a gaze target exists.
    /// </summary>
    public override bool IsPointerOverGameObject(int pointerId)
    {
        if (targetObject != null)
        {
            return true;
        }
        return false;
    }

    //设置目标物体
    public static void SetTargetObject(GameObject obj, Vector3 worldPos, bool enterOrExit)
    {
        PointerEventData eventData = new PointerEventData(_singleton.eventSystem);
        eventData.pointerEnter = obj;
        eventData.worldPosition = worldPos;
        // An exit clears the target whichever object is exiting.
        if (enterOrExit == true)
        {
            ExecuteEvents.Execute<IPointerEnterHandler>(obj, eventData, ExecuteEvents.pointerEnterHandler);
            targetObject = obj;
        }
        else
        {
            ExecuteEvents.Execute<IPointerExitHandler>(obj, eventData, ExecuteEvents.pointerExitHandler);
            targetObject = null;
        }
        
    }
}
