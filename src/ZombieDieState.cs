using UnityEngine;

/// <summary>
/// Falls (OnZombieDie reports the kill), lies 1 s, then dissolves at 0.5 a second and is removed
/// 3 s after death.
/// </summary>
public class ZombieDieState : FSMBaseState {
	public string animName;
	private FSMZombieAI zombieAI;
	private float startTime;

	public ZombieDieState(FSMStateMachine stateMachine,FSMZombieAI zombieAI):base(stateMachine){
		this.zombieAI = zombieAI;
	}

	public override void DoEnter(){
		if(animName == null){
			animName = "die";
		}
		startTime = Time.time;
		zombieAI.isLive = false;
		zombieAI.playAnimation(animName);
		zombieAI.OnZombieDie();
	}

	public override void DoExecute(){
		float amount = (Time.time - startTime - 1f) * 0.5f;
		if(amount >= 1){
			Object.Destroy(zombieAI.gameObject);
		}else if(amount > 0){
			foreach(Renderer zombieRenderer in zombieAI.mRenderers){
				zombieRenderer.material.SetFloat("_Amount", amount);
			}
		}
	}

	public override void DoExit(){
	}
}
