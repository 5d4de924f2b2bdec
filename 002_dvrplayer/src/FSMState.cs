/// <summary>
/// A state of FSMStateMachine, registered under its id. The machine calls OnLeave while the state is
/// still current, and OnEnter once it has become current.
/// </summary>
public class FSMState
{
    public uint _id;

    protected FSMState(string name, uint id, FSMStateType type = FSMStateType.STATE_NORMAL)
    {
        Name = name;
        _id = id;
        Type = type;
    }

    public string Name { get; private set; }

    public FSMStateType Type { get; private set; }

    public virtual void OnEnter(FSMTranslation translation)
    {
    }

    public virtual void OnLeave(FSMTranslation translation)
    {
    }

    public virtual void Update(float deltaTime)
    {
    }
}
