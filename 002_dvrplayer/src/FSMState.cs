/// <summary>
/// A state of FSMStateMachine, registered under its id. The machine calls OnLeave while the state is
/// still current, and OnEnter once it has become current.
/// </summary>
public class FSMState
{
    public uint _id;
    private string _name;
    private FSMStateType _type;

    protected FSMState(string name, uint id, FSMStateType type = FSMStateType.STATE_NORMAL)
    {
        _name = name;
        _id = id;
        _type = type;
    }

    public string Name
    {
        get { return _name; }
    }

    public FSMStateType Type
    {
        get { return _type; }
    }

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
