using UnityEngine;

/// <summary>
/// Walks by NavMeshAgent to its target, aiming off by up to distance²/25 per axis (10 units away
/// gives ±4), re-aimed every 3 s (a dog aims once), and attacks once in range and facing it.
/// </summary>
public class ZombieWalkState : FSMBaseState {
	public string animName;
	private FSMZombieAI zombieAI;
	private Vector3 offset;
	private float lastModifiedTargetTime;

	public ZombieWalkState(FSMStateMachine stateMachine,FSMZombieAI zombieAI):base(stateMachine){
		this.zombieAI = zombieAI;
	}

	public override void DoEnter(){
		if(animName == null){
			animName = "walk";
		}
		zombieAI.playAnimation(animName);
		if(zombieAI.obstacle != null){
			zombieAI.obstacle.enabled = false;
		}
		zombieAI.agent.enabled = true;
		lastModifiedTargetTime = 0;
	}

	public override void DoExecute(){
		if(zombieAI.hp <= 0){
			stateMachine.changeToNextState(zombieAI.states["die"]);
			return;
		}
		if(zombieAI.canMeleeAttack()){
			// The attacker stands as an obstacle so the others walk round it.
			zombieAI.agent.enabled = false;
			if(zombieAI.obstacle != null){
				zombieAI.obstacle.enabled = true;
			}
			stateMachine.changeToNextState(zombieAI.states["attack"]);
			return;
		}
		float zombieMotionSpeed = 1.0f;
		if(zombieAI.iZombieEnvironment != null){
			zombieMotionSpeed = zombieAI.iZombieEnvironment.zombieMotionSpeed;
		}
		zombieAI.agent.speed = zombieAI.getSpeed() * zombieMotionSpeed;
		zombieAI.agent.angularSpeed = zombieAI.angularSpeed * zombieMotionSpeed;
		Vector3 target = zombieAI.GetTargetObject().transform.position;
		if(lastModifiedTargetTime == 0 || (Time.time - lastModifiedTargetTime > 3f && !(zombieAI is FSMDogAI))){
			float xfix = Mathf.Pow(zombieAI.transform.position.x - target.x, 2) / 25;
			float zfix = Mathf.Pow(zombieAI.transform.position.z - target.z, 2) / 25;
			offset = new Vector3(Random.Range(-xfix, xfix), 0, Random.Range(-zfix, zfix));
			lastModifiedTargetTime = Time.time;
		}
		// Inside attack range it heads straight at the target, which turns it to face it.
		zombieAI.agent.SetDestination(zombieAI.getDistance() < zombieAI.attackRange ? target : target + offset);
	}

	public override void DoExit(){
		zombieAI.agent.speed = 0;
	}
}
