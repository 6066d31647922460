/// <summary>
/// Holds one current state. A change exits the previous state, if any, before entering the new one,
/// and FSMUpdate executes whichever state is current.
/// </summary>
public class FSMStateMachine
{
    public FSMBaseState currentState;

    public void changeToNextState(FSMBaseState state)
    {
        if (this.currentState != null)
        {
            this.currentState.DoExit();
        }
        state.DoEnter();
        this.currentState = state;
    }

    public void FSMUpdate()
    {
        this.currentState.DoExecute();
    }
}
