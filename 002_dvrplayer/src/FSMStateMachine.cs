using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the registered states by id and runs the current one. A change made inside a state's Update
/// takes effect at once, but the new state's first Update comes on the next frame.
/// </summary>
public class FSMStateMachine
{
    private Dictionary<uint, FSMState> states = new Dictionary<uint, FSMState>();
    private FSMState curState;

    public void registerState(FSMState state)
    {
        states[state._id] = state;
    }

    /// <summary>
    /// Enters the state registered as STATE_START.
    /// </summary>
    public void start()
    {
        foreach (FSMState state in states.Values)
        {
            if (state.Type == FSMStateType.STATE_START)
            {
                changeState(state._id);
                return;
            }
        }
    }

    public FSMState getCurState()
    {
        return curState;
    }

    public void changeState(uint id)
    {
        FSMState next;
        if (!states.TryGetValue(id, out next))
        {
            Debug.LogError("FSMStateMachine changeState: no state " + id);
            return;
        }
        FSMTranslation translation = new FSMTranslation();
        if (curState != null)
        {
            curState.OnLeave(translation);
        }
        curState = next;
        curState.OnEnter(translation);
    }

    public void Update(float deltaTime)
    {
        curState.Update(deltaTime);
    }
}
