// Stand-in for the AI Behaviors kit: AIBehaviors_AttackData, what an attack state passes to the attack method.
public class AIBehaviors_AttackData
{
	public float damage;
}
