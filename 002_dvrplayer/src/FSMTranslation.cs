/// <summary>
/// The change from one state to the next, handed to OnLeave and OnEnter; from is null on start.
/// </summary>
public class FSMTranslation
{
    public FSMState from;
    public FSMState to;

    public FSMTranslation(FSMState from, FSMState to)
    {
        this.from = from;
        this.to = to;
    }
}
