// The ai_agents scene: two AI Behaviors agents facing each other, each with the example attack and got-hit parts.
using UnityEngine;

public static class AIBehaviorsDemoScene
{
	[Scene("ai_agents")]
	static void Build()
	{
		// One projectile prefab is built here and handed to both agents, so both launch the same
		// object.
		GameObject projectile = EngineHost.Prefab("Projectile", p => {
			p.AddComponent<SphereCollider>().radius = 0.1f;
			p.AddComponent<ProjectileCollider>();
			p.AddComponent<ExampleProjectile>();
		});
		// AgentB stands 8 units along +z and is turned 180 degrees about y, so the two agents face
		// each other across that gap.
		Agent("AgentA", Vector3.zero, Quaternion.identity, projectile);
		Agent("AgentB", new Vector3(0f, 0f, 8f), Quaternion.Euler(0f, 180f, 0f), projectile);
	}

	static void Agent(string name, Vector3 pos, Quaternion rot, GameObject projectile)
	{
		GameObject a = Host.Obj(name, null, typeof(AIBehaviors), typeof(ExampleGotHitComponent));
		a.transform.position = pos; a.transform.rotation = rot;
		// The agent's own sphere is a trigger with radius 0.5.
		SphereCollider c = a.AddComponent<SphereCollider>(); c.radius = 0.5f; c.isTrigger = true;
		ExampleAttackComponent attack = a.AddComponent<ExampleAttackComponent>();
		attack.projectilePrefab = projectile;
		// The launch point is a child made 1 unit along the agent's local +z. That puts it at
		// world z 1 for AgentA and at z 8 - 1 = 7 for the turned AgentB, so each point sits
		// between the agents.
		attack.launchPointWeapon = Host.Obj("LaunchPoint", a).transform;
		attack.launchPointWeapon.localPosition = new Vector3(0f, 0f, 1f);
	}
}
