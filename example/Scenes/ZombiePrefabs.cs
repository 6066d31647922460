// Use: ZombiePrefabs.Register() in a scene builder registers "Zombies/"+name for each name in Const (AI from Kinds) and "Prefabs/grenades_1..3"; ZombiePrefabs.Zombie(name, typeof(FSMBossAI)) makes (and registers) one more kind.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ZombiePrefabs
{
	// The FSM AI each Const name carries.
	public static readonly Dictionary<string, Type> Kinds = new Dictionary<string, Type> {
		{ "MaleZombie", typeof(FSMRunAI) }, { "FemaleZombie", typeof(FSMFemaleZombieAI) },
		{ "nan_jiangshi", typeof(FSMZombieAI) }, { "nv_jiangshi", typeof(FSMFemaleZombieAI) },
		{ Const.CRAWL_ZOMBIE, typeof(FSMZombieAI) }, { "remote_jiangshi", typeof(FSMRemoteZombieAI) },
		{ "dog_jiangshi", typeof(FSMDogAI) } };

	// Clips the states play (bracketed prefix, as ObjectAnimNameMgr matches "]"+name), looping ones first.
	static readonly string[] Loops = { "idle", "walk", "zombieRun", "shamble" };
	static readonly string[] Once = { "attack", "attack1", "attack2", "throw", "hit", "hit1", "hit2", "die", "fallBack", "fallToFace" };

	public static void Register()
	{
		foreach (string[] tier in new[] { Const.t1, Const.t2, Const.t3, Const.t4 })
			foreach (string name in tier) Zombie(name, Kinds[name]);
		Grenade<Grenade>("Prefabs/grenades_1");
		Grenade<HighGrenade>("Prefabs/grenades_2");
		Grenade<BurnGrenade>("Prefabs/grenades_3");
	}

	// A zombie: tag and layer Zombie, its AI, clips, NavMeshAgent, a renderer to dissolve, body box and head sphere
	// (tags ZombieBody/ZombieHead on layer Zombie, as the weapon's raycast reads them); low colliders for crawlers and dogs.
	public static GameObject Zombie(string name, Type ai)
	{
		GameObject z = EngineHost.Prefab(name, p => {
			p.tag = "Zombie"; p.layer = LayerMask.NameToLayer("Zombie");
			FSMZombieAI a = (FSMZombieAI)p.AddComponent(ai);
			Animation anim = p.AddComponent<Animation>();
			int n = 100;
			foreach (string c in Loops) anim.AddClip("[" + n++ + "]" + c, 1f, WrapMode.Loop);
			foreach (string c in Once) anim.AddClip("[" + n++ + "]" + c, c.StartsWith("hit") ? 0.5f : 1f, WrapMode.Once);
			p.AddComponent<NavMeshAgent>();
			a.mRenderers = new Renderer[] { p.AddComponent<Renderer>() };
			float h = name == Const.CRAWL_ZOMBIE || ai == typeof(FSMDogAI) ? 0.4f : 1f;
			GameObject body = Host.Obj("Body", p, typeof(BoxCollider), typeof(ZombieBody));
			body.tag = "ZombieBody"; body.transform.localPosition = new Vector3(0, h, 0);
			body.GetComponent<BoxCollider>().size = new Vector3(0.6f, 1.2f * h, 0.4f);
			GameObject head = Host.Obj("Head", p, typeof(SphereCollider), typeof(ZombieHead));
			head.tag = "ZombieHead"; head.transform.localPosition = new Vector3(0, h * 1.75f, h < 1 ? 0.4f : 0);
			head.GetComponent<SphereCollider>().radius = 0.2f;
			FSMRemoteZombieAI r = a as FSMRemoteZombieAI;
			if (r != null) {
				r.throwTransform = Host.Obj("ThrowPoint", p).transform;
				r.throwTransform.localPosition = new Vector3(0.3f, 1.8f, 0.3f);
				r.throwObject = EngineHost.Prefab("ZombieRock", g => g.AddComponent<SphereCollider>().radius = 0.15f);
			}
		});
		Resources.Register("Zombies/" + name, z);
		return z;
	}

	// A grenade with a rigidbody and a small collider, so the contact grenades go off on the ground.
	public static GameObject Grenade<T>(string path) where T : Grenade
	{
		GameObject g = EngineHost.Prefab(path.Substring(path.LastIndexOf('/') + 1), p => {
			p.AddComponent<T>(); p.AddComponent<Rigidbody>(); p.AddComponent<SphereCollider>().radius = 0.1f;
		});
		Resources.Register(path, g);
		return g;
	}
}
