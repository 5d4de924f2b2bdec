/*
 * Event carrying the old and new state IDs, tagged with a shared ID string.
 */
using UnityEngine;

public class StateChangeEvent : IEvent
{
    /// <summary>
    /// Static and writable, so changing it alters the ID of all later events.
    /// </summary>
    public static string sceID = "StateChange";
    public uint oldStateID;
    public uint newStateID;
    public StateChangeEvent(uint oldStateID, uint newStateID)
    {

        this.ID = sceID;
        this.oldStateID = oldStateID;
        this.newStateID = newStateID;
    }
    
}
