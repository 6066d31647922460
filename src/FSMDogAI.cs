/// <summary>
/// The dog: runs 2.5 times as fast, bites with a plain ApplyDamage and never flinches.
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
