using UnityEngine;

/// <summary>
/// The zombie woman of ZombieAIV2's FemaleZombie: swings from the left or right (attack1/attack2),
/// flinches hit1 on the body and hit2 on the head, falls back, and shambles or walks.
/// </summary>
public class FSMFemaleZombieAI : FSMZombieAI {
	public override void initStates() {
		base.initStates();
		this.states["attack"] = new ZombieAttackLeftRightState(this.stateMachine, this);
		((ZombieDieState)this.states["die"]).animName = "fallBack";
		// Shambles at 0.9 against a walk of 1.2 every other time; never runs.
		if (Random.Range(0, 2) == 0) {
			((ZombieWalkState)this.states["walk"]).animName = "shamble";
			this.speed *= 0.75f;
		}
	}

	protected override string hitAnimName(bool isHead) {
		return isHead ? "hit2" : "hit1";
	}
}
