/// <summary>
/// Handed to a state's OnEnter and OnLeave by FSMStateMachine.changeState.
/// </summary>
public class FSMTranslation
{
}
