/// <summary>
/// The boss: five times the health after level and wave scaling; its blow lands at 30% of the
/// swing (ZombieAttackState).
/// </summary>
public class FSMBossAI : FSMZombieAI {
	protected override void initZombieProps() {
		base.initZombieProps();
		this.hp *= 5;
	}
}
