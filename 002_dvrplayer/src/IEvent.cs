/*
 * Base for events identified by a settable string ID.
 */
using UnityEngine;

public abstract class IEvent
{
    public virtual string ID
    {
        get;
        set;
    } 
}
