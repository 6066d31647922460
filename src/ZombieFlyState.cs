/*
 * A state of the FSMFlyZombieAI state machine. Each frame it requests the attack state when
 * canMeleeAttack holds. Otherwise it flies straight for straightFlyDistance and then steers toward
 * the AI's target plus its offset, with the turn limited by angularSpeed. Unlike ZombieFlyAI, its
 * step is not multiplied by 5.
 */
using UnityEngine;

public class ZombieFlyState : FSMBaseState {
	public string animName;
	private Vector3 target;
	private float lastModifiedTargetTime = 0f;
	private FSMFlyZombieAI zombieAI;
	public ZombieFlyState(FSMStateMachine stateMachine,FSMFlyZombieAI zombieAI):base (stateMachine){
		this.zombieAI = zombieAI;
	}

	public override void DoEnter ()
	{
		// If no animation name was set, the walk animation is used.
		if(animName == null){
			animName = "walk";
		}
		Debug.Log("DoEnter Walk state");
		zombieAI.playAnimation(animName);
	}
	
	public override void DoExit ()
	{
	}
	
	public override void DoExecute ()
	{
		if(zombieAI.canMeleeAttack() ){
			stateMachine.changeToNextState(zombieAI.states["attack"]);
		}else{
			float zombieMotionSpeed = 1.0f;
			if(zombieAI.iZombieEnvironment != null)
			{
				zombieMotionSpeed = zombieAI.iZombieEnvironment.zombieMotionSpeed;
			}
			if(zombieAI.straightFlyDistance > 0){
				// For example, at 60 fps with a speed of 0.9 and a motion speed of 1, each frame
				// moves 0.015.
				float delta = Time.deltaTime * zombieAI.getSpeed() * zombieMotionSpeed;
				zombieAI.gameObject.transform.position = zombieAI.gameObject.transform.position + zombieAI.transform.rotation * new Vector3(0,0,delta);
				zombieAI.straightFlyDistance = zombieAI.straightFlyDistance - delta;
			}else{
				zombieAI.gameObject.transform.position = zombieAI.gameObject.transform.position + zombieAI.transform.rotation * new Vector3(0,0,Time.deltaTime * zombieAI.getSpeed() * zombieMotionSpeed);
				Quaternion newQua = 
				     Quaternion.FromToRotation(new Vector3(0,0,1),-zombieAI.transform.position+zombieAI.target + zombieAI.attackPositionOffset);
				// The roll is set to zero so the enemy keeps its wings level while it turns.
				newQua.eulerAngles = new Vector3(newQua.eulerAngles.x,newQua.eulerAngles.y,0);
				Quaternion  finalQua = Quaternion.RotateTowards(zombieAI.gameObject.transform.rotation,newQua,Time.deltaTime * zombieAI.angularSpeed);
				zombieAI.gameObject.transform.rotation = finalQua;
			}
		}
		// hp is checked after movement, so a die request follows any attack request made in the
		// same frame.
		if(zombieAI.hp <=0 ){
			stateMachine.changeToNextState(zombieAI.states["die"]);
		}
	}
}
