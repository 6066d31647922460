/// <summary>
/// The boss: a zombie that ZombieAttackState tells apart by its type.
/// </summary>
public class FSMBossAI : FSMZombieAI {
}
