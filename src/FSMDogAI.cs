/// <summary>
/// The dog: runs 2.5 times as fast (3 against 1.2), bites with a plain ApplyDamage, which the
/// player shows as a bite, never flinches, and aims its run only once (ZombieWalkState).
/// </summary>
public class FSMDogAI : FSMZombieAI {
	public override float getSpeed() {
		return this.speed * 2.5f;
	}

	public override void attackTarget(FSMZombieAI.AttackDirection attackDirection) {
		base.attackTarget(FSMZombieAI.AttackDirection.unknow);
	}

	protected override string hitAnimName(bool isHead) {
		return null;
	}
}
