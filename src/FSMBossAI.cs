/// <summary>
/// The boss: five times the health after level and wave scaling.
/// </summary>
public class FSMBossAI : FSMZombieAI {
	protected override void initZombieProps() {
		base.initZombieProps();
		this.hp *= 5;
	}
}
