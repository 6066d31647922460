/// <summary>
/// One state of an FSMStateMachine: entered, run each frame, left.
/// </summary>
public abstract class FSMBaseState {
	public FSMStateMachine stateMachine;

	public FSMBaseState(FSMStateMachine stateMachine){
		this.stateMachine = stateMachine;
	}

	public abstract void DoEnter();
	public abstract void DoExecute();
	public abstract void DoExit();
}
