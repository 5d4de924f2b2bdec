/*
 * The pointer handlers below run only when Unity's event system sends pointer events to this
 * GameObject, and each forwards to its delegate if one is set; Get lets callers attach handlers
 * without adding duplicate components.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns pointer click, enter and exit on its GameObject into delegates that receive that GameObject.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;

    public static EventTriggerListener Get(GameObject go)
    {
        // Reusing the existing component keeps one listener per GameObject, so assigning a
        // delegate here replaces the handler set earlier.
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A delegate left unassigned is null, and invoking it would throw.
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
        {
            onEnter(gameObject);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null)
        {
            onExit(gameObject);
        }
    }
}
