using UnityEngine;

/// <summary>
/// Plays the flinch that FSMZombieAI chose for the hit, then walks on.
/// </summary>
public class ZombieHitState : FSMBaseState {
	public string animName = "hit";
	private FSMZombieAI zombieAI;
	private float startTime;

	public ZombieHitState(FSMStateMachine stateMachine,FSMZombieAI zombieAI):base(stateMachine){
		this.zombieAI = zombieAI;
	}

	public override void DoEnter(){
		startTime = Time.time;
		zombieAI.playAnimation(animName);
	}

	public override void DoExecute(){
		if(zombieAI.hp <= 0){
			stateMachine.changeToNextState(zombieAI.states["die"]);
		}else if(Time.time - startTime > zombieAI.getAnimationTime(animName)){
			stateMachine.changeToNextState(zombieAI.states["walk"]);
		}
	}

	public override void DoExit(){
	}
}
