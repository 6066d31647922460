using UnityEngine;

/// <summary>
/// Stands until the target comes within sightDistance (at once when it has none), then walks.
/// </summary>
public class ZombieIdleState : FSMBaseState {
	private FSMZombieAI zombieAI;

	public ZombieIdleState(FSMStateMachine stateMachine,FSMZombieAI zombieAI):base(stateMachine){
		this.zombieAI = zombieAI;
	}

	public override void DoEnter(){
		zombieAI.playAnimation("idle");
	}

	public override void DoExecute(){
		if(zombieAI.hp <= 0){
			stateMachine.changeToNextState(zombieAI.states["die"]);
		}else if(zombieAI.sightDistance <= 0 || zombieAI.getDistance() < zombieAI.sightDistance){
			stateMachine.changeToNextState(zombieAI.states["walk"]);
		}
	}

	public override void DoExit(){
	}
}
