/*
 * Checks that in the ai_agents scene a ranged attack of 25 from AgentA hurts AgentB by the 7 set
 * as its projectileDamage rather than by the projectile's own damage, and leaves AgentA unhurt.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AIBehaviorsTests
{
	[Fact]
	public void RangedAttackSpawnsProjectileThatHurtsTheOtherAgentByProjectileDamage()
	{
		Host host = new Host(Path.GetTempFileName(), 1, new StringWriter());
		host.Load("ai_agents");
		AIBehaviors a = GameObject.Find("AgentA").GetComponent<AIBehaviors>(), b = GameObject.Find("AgentB").GetComponent<AIBehaviors>();
		GameObject.Find("AgentB").GetComponent<ExampleGotHitComponent>().projectileDamage = 7f;
		host.Command("attack AgentA 25");
		ExampleProjectile p = GameObject.Find("Projectile(Clone)").GetComponent<ExampleProjectile>();
		Assert.Equal(25f, p.damage);
		Assert.Equal(100f, b.health);
		// After one second the projectile has reached AgentB: 100 − 7 = 93.
		host.Run(1f);
		Assert.Equal(93f, b.health);
		Assert.Equal(100f, a.health);
		// A trigger entry without a ProjectileCollider does no harm.
		GameObject stone = Host.Obj("Stone", null, typeof(SphereCollider));
		stone.transform.position = a.transform.position;
		host.Frames(2);
		Assert.Equal(100f, a.health);
	}
}
