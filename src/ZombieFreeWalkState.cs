/*
 * A wandering state whose own nested machine switches between idle and walk substates. Idle waits
 * a random 0 to 3 seconds, then with a 30 percent chance requests walk and otherwise requests idle
 * again. Walk asks the AI for a destination through its delegate, sends the nav agent there, and
 * goes back to idle once no path remains. On every update, once the AI's isFree is false, the
 * outer machine is switched to the AI's walk state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieFreeWalkState : FSMBaseState {
	public Dictionary<string,FSMBaseState> states;
	public FSMStateMachine innerStateMachine;
	public string walkAnimName ;
	public string idleAnimName ;
	private FSMZombieAI zombieAI;
	
	class IdleState:FSMBaseState{
		private ZombieFreeWalkState parentState;
		private float startTime = 0f;
		private float idleTime = 0f;
		public IdleState(FSMStateMachine stateMachine,ZombieFreeWalkState parentState):base(stateMachine){
			this.parentState = parentState;
		}
		
		public override void DoEnter(){
			// The wait is drawn at random from 0 to 3 seconds each time idle is entered.
			idleTime = Random.Range(0,3.0f);
			parentState.zombieAI.playAnimation(parentState.idleAnimName);
			startTime = Time.time;
		}
		
		public override void DoExecute(){
			if(Time.time - startTime > idleTime){
				if(Random.Range(0f,1f) < 0.3f){
					Debug.Log("Into walk State");
					stateMachine.changeToNextState(parentState.states["walk"]);
				}else{
					stateMachine.changeToNextState(parentState.states["idle"]);
				}
			}
		}
	
		public override void DoExit(){
		}
	}
	
	class WalkState:FSMBaseState{
		private Vector3 destination;
		private ZombieFreeWalkState parentState;
		public WalkState(FSMStateMachine stateMachine,ZombieFreeWalkState parentState):base(stateMachine){
			this.parentState = parentState;
		}
		
		public override void DoEnter(){
			// Without a delegate there is no destination, so the error is logged and the state
			// falls back to idle.
			if(parentState.zombieAI.GetNextFreeWalkPositionDelegate == null){
				Debug.LogError("Check GetNextFreeWalkPositionDelegate failed");
				stateMachine.changeToNextState(parentState.states["idle"]);
				return;
			}
			destination = parentState.zombieAI.GetNextFreeWalkPositionDelegate();
			Debug.Log("Get destination:"+destination);
			parentState.zombieAI.PlayAnimationNow(parentState.walkAnimName);
			Debug.Log("parentState.walkAnimName:" + parentState.walkAnimName);
			parentState.zombieAI.agent.enabled = true;
			float zombieMotionSpeed = 1.0f;
			if(parentState.zombieAI.iZombieEnvironment != null)
			{
				zombieMotionSpeed = parentState.zombieAI.iZombieEnvironment.zombieMotionSpeed;
			}
			// The agent speed is fixed at 1. The turn speed is angularSpeed times the motion speed
			// halved; for example, 120 and 1 give 60.
			parentState.zombieAI.agent.speed = 1f;
			parentState.zombieAI.agent.angularSpeed = parentState.zombieAI.angularSpeed * zombieMotionSpeed/2;
			parentState.zombieAI.agent.SetDestination(destination);
		}
		
		public override void DoExecute(){
			// Once the path is worked out, no path means the destination was reached or is
			// unreachable, and either one returns to idle.
			if(!parentState.zombieAI.agent.pathPending && !parentState.zombieAI.agent.hasPath ){
				stateMachine.changeToNextState(parentState.states["idle"]);
			}
		}
	
		public override void DoExit(){
			// Zeroing the speeds stops the agent moving, while it stays enabled.
			parentState.zombieAI.agent.speed = 0;
			parentState.zombieAI.agent.angularSpeed = 0;
		}
	}
	
	public ZombieFreeWalkState(FSMStateMachine stateMachine,FSMZombieAI zombieAI):base(stateMachine){
		walkAnimName = "walk";
		idleAnimName = "idle";
		this.zombieAI = zombieAI;
		innerStateMachine = new FSMStateMachine();
		states = new Dictionary<string, FSMBaseState>();
		walkAnimName = "walk";
		idleAnimName = "idle";
		initStates();
	}

	private void initStates(){
		//walk state
		states["idle"] = new IdleState(innerStateMachine,this);
		states["walk"] = new WalkState(innerStateMachine,this);
	}
	
	public override void DoEnter ()
	{
		// Wandering always starts in the idle substate.
		innerStateMachine.changeToNextState(states["idle"]);
	}
	
	public override void DoExit ()
	{
	}
	
	public override void DoExecute ()
	{
		// The inner machine updates before the isFree check, so it still runs one last step in the
		// frame when the outer switch is requested.
		innerStateMachine.FSMUpdate();
		if(!zombieAI.isFree){
			stateMachine.changeToNextState(zombieAI.states["walk"]);
		}
	}
}
