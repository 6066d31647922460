/// <summary>
/// The player's effects on zombies: time freeze speed, head size, the decoy and the tag to chase.
/// </summary>
public interface IZombieEnvironment {
	float zombieMotionSpeed { get; set; }
	float headLargenRate { get; set; }
	System.Action updatezombieMotionSpeedHandle { get; set; }
	System.Action updateZombieTargetHandle { get; set; }
	ZombieAttractTarget zombieAttractTarget { get; set; }
	string enemyTag { get; }
}
