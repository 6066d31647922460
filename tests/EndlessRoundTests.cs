// The endless sniper round (endless_sniper): a kill played through, then the rules it rests on.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EndlessRoundTests
{
	static GameSetting gs { get { return GameSetting.GetInstance(); } }
	static EndlessSniperController player { get { return GameObject.Find("EndlessSniperController").GetComponent<EndlessSniperController>(); } }
	static EndlessSniperWeaponBehavior rifle { get { return player.currentEndlessSniperWeaponBehavior; } }

	// A fresh save; setup changes it before the scene starts; waves=false leaves the round without generators.
	static Host Round(Action setup = null, bool waves = true)
	{
		Host host = new Host(Path.GetTempFileName(), 1, new StringWriter());
		// The reset runs before setup, and setup runs before Load, so a test's changes are already
		// in the settings when the scene's objects first read them.
		gs.refreshGameSetting();
		if (setup != null) setup();
		host.Load("endless_sniper");
		// The list is cleared after Load but before the first frame, so no wave event has started
		// yet.
		if (!waves) player.endlessSniperSFSM.state.eventList.Clear();
		host.Frame();
		return host;
	}

	[Fact]
	public void ARoundPlaysUntilAZombieIsShotDeadAndTheKillIsCounted()
	{
		// The best wave is raised to 10 first, so the end can check that a round still at wave 1
		// leaves it alone.
		Host host = Round(() => gs.playerConfiguration.maxEndlessSniperWave = 10);
		Assert.Contains("label WaveLabel: 1\nlabel AmmoLabel: 5/\nlabel Ammo2Label: 15\n", host.Show());
		host.Run(3);
		Assert.Contains("sprite ScopeSprite: scope\n", host.Show());
		EndlessSniperSFSM story = player.endlessSniperSFSM;
		// Fires at most ten times, 1.3 s apart, and stops at the first kill; 3 bullets left of a
		// clip of 5 means the kill took two shots.
		for (int i = 0; i < 10 && story.killZombieNum == 0; i++) { host.Command("press FireBtn"); host.Run(1.3f); }
		Assert.Equal(1, story.killZombieNum);
		Assert.Equal(2, story.headShotsNum);
		Assert.Equal(3, rifle.bulletsLeft);
		Assert.Contains("label KillNumLabel: 0/1\n", host.Show());
		Assert.Equal(1000 + 100 + 200, gs.playerConfiguration.resource.cash);
		Assert.Equal(10, gs.playerConfiguration.maxEndlessSniperWave);
	}

	[Fact]
	public void EachGrenadeCarriesItsOwnDamage()
	{
		Host host = Round(() => { gs.addPackItem(new UserPack.PackItem("100002", 1, 0)); gs.addPackItem(new UserPack.PackItem("100003", 1, 0)); }, false);
		host.Run(0.5f);
		player.throwHighGrenade();
		// Each grenade is found by type right after its throw and must carry the damage of its own
		// weapon configuration entry, so the two kinds cannot share one value.
		Assert.Equal(gs.weaponConfiguration.highGrenade.damage, ((HighGrenade)UnityEngine.Object.FindObjectOfType(typeof(HighGrenade))).damage);
		host.Run(0.5f);
		player.throwBurnGrenade();
		Assert.Equal(gs.weaponConfiguration.burnGrenade.damage, ((BurnGrenade)UnityEngine.Object.FindObjectOfType(typeof(BurnGrenade))).damage);
	}

	[Fact]
	public void ArmourTakesWholeHitsBeforeHealthAndDeathEndsTheRoundWithItsReward()
	{
		Host host = Round(() => gs.playerConfiguration.bulletProof.itemId = "300001", false);
		EndlessSniperController c = player;
		// Three hits of 30 with the armour item on use up the armour and bring health from 100 to
		// 70 (the 0.7 on the slider). So armour soaks whole hits, and only one hit of 30 reaches
		// health.
		foreach (float hit in new[] { 30f, 30f, 30f }) c.ApplyDamage(new Damage(hit, null));
		Assert.Equal(0, c.proofPoints);
		Assert.Equal(70, c.hitPoints);
		Assert.Equal(60, c.getDamageReceiveRate());
		Assert.Contains("slider HealthSlider: 0.7\nslider ArmourSlider: 0\n", host.Show());
		c.ApplyDamageFromLeft(new Damage(70, null));
		Assert.True(c.isOver);
		// Four seconds after the fatal hit the score level is loaded, and the MissionReward handed
		// over through LevelController.transmitObject records wave 1; the death is also counted in
		// the settings.
		host.Run(4);
		Assert.Equal("endlessSniperScore", Application.loadedLevelName);
		MissionReward m = (MissionReward)LevelController.GetInstance().transmitObject;
		Assert.Equal(1, m.wave);
		Assert.Equal(106, m.lostHP);
		Assert.Equal(1, gs.playerConfiguration.deaths);
	}

	[Theory]
	[InlineData(10, 6, 9f, 5.648f, 0.7f, 155, 2, 1000)]
	[InlineData(30, 9, 7f, 24.351f, 1.1f, 820, 6, 7000)]
	[InlineData(100, 12, 0.001f, 213.319f, 2.5f, 5000, 20, 44500)]
	public void WaveFormulas(int wave, int generators, float spawnGap, float hpRate, float attackRate, int waveCash, int bestGold, int bestCash)
	{
		new Host(Path.GetTempFileName(), 1, new StringWriter());
		EndlessSniperSFSM s = new GameObject("Story").AddComponent<EndlessSniperSFSM>();
		// The wave field is private, so reflection sets it. Every value below is then read
		// straight from the formulas without playing a wave; the precision arguments round both
		// sides to 3 places, or 2 for hp_rate.
		typeof(EndlessSniperSFSM).GetField("wave", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(s, wave);
		Assert.Equal(generators, s.activeZombieGeneratorNum);
		Assert.Equal(spawnGap, s.zombieDeltaTime, 3);
		Assert.Equal(hpRate, s.hp_rate, 2);
		Assert.Equal(attackRate, s.attack_Rate, 3);
		// The story's experience per wave is three times the wave, while fWaveExp gives the wave
		// itself: 30 and 10 for wave 10.
		Assert.Equal(wave * 3, s.waveExp);
		Assert.Equal(new Resource(0, waveCash), s.waveResource);
		Assert.Equal(new Resource(bestGold, bestCash), EndlessSniperSFSM.fWaveResource(wave));
		Assert.Equal(wave, EndlessSniperSFSM.fWaveExp(wave));
	}

	[Fact]
	public void AGeneratorIsDoneOnlyOnceAllItsZombiesAreSpawnedAndDead()
	{
		Host host = Round(null, false);
		EndlessSniperZombieGenerator g = Host.Obj("G").AddComponent<EndlessSniperZombieGenerator>();
		g.transform.position = new Vector3(0, 0, 20);
		host.Frame();
		int done = 0;
		g.OnEventDone = e => done++;
		g.num = 2; g.deltaTime = 2; g.zombieList = new[] { "MaleZombie", "nv_jiangshi" };
		g.activeSZEvent();
		host.Frame();
		Assert.False(g.isDone);
		g.GetComponentInChildren<FSMZombieAI>().OnBodyAttacked(10000);
		host.Run(1.5f);
		Assert.False(g.isDone);
		host.Run(1);
		// By 2.5 s the second zombie (deltaTime 2) is out: both sit under the generator with one
		// still alive, and the generator keeps waiting for that one.
		Assert.Equal(2, g.transform.childCount);
		Assert.Equal(1, g.aliveZombie());
		host.Run(2);
		Assert.False(g.isDone);
		foreach (FSMZombieAI z in g.GetComponentsInChildren<FSMZombieAI>()) z.OnBodyAttacked(10000);
		host.Run(1.5f);
		Assert.True(g.isDone);
		Assert.Equal(1, done);
	}

	[Fact]
	public void AmmoSplitsIntoClipAndCarriedAndReloadFillsTheClipFromWhatIsCarried()
	{
		Host host = Round(() => gs.weaponWithName("Sniper").restAmmo = 7, false);
		EndlessSniperWeaponBehavior w = rifle;
		Assert.Equal(5, w.bulletsLeft);
		Assert.Equal(2, w.ammo);
		w.fireRate = 0.1f;
		// A restAmmo of 7 has split into a full clip of 5 and 2 carried. With fireRate 0.1 and 1.1
		// s between shots every Fire goes off, so four shots leave 1.
		for (int i = 0; i < 4; i++) { w.Fire(); host.Run(1.1f); }
		w.reload();
		// Reload is not instant: right after the call the clip still holds 1, and two seconds
		// later the 2 carried have moved in, so 1 + 2 = 3 and none is carried.
		Assert.Equal(1, w.bulletsLeft);
		host.Run(2);
		Assert.Equal(3, w.bulletsLeft);
		Assert.Equal(0, w.ammo);
		w.reload();
		for (int i = 0; i < 3; i++) { w.Fire(); host.Run(1.1f); }
		w.Fire();
		host.Run(2);
		Assert.Equal(0, w.bulletsLeft);
		Assert.True(w.showLuckAmmo);
		Assert.Contains("label AmmoLabel: 0/\nlabel Ammo2Label: 0\n", host.Show());
		w.saveWeaponAmmo();
		Assert.Equal(0, gs.weaponWithName("Sniper").restAmmo);
	}

	[Theory]
	[InlineData(1000, "", 0, true)]
	[InlineData(99, "", 0, false)]
	[InlineData(1000, "500001", 0, false)]
	[InlineData(1000, "", 999, false)]
	public void BuyingAmmoTakesCashUnlessShortGoldenClipOrFull(int cash, string goldenClip, int carried, bool bought)
	{
		// With 1000 cash and nothing else set, the buy goes through. The other rows fail: 99 is
		// short of the 100 price, a goldenClip item id blocks the buy, and 999 carried blocks it
		// as full.
		Host host = Round(() => { gs.playerConfiguration.resource = new Resource(0, cash); gs.playerConfiguration.goldenClip.itemId = goldenClip; }, false);
		if (carried > 0) rifle.ammo = carried;
		host.Command("click BuyAmmoBtn");
		// A buy adds 20 to the default 20 for 100 cash. The 40 shows as 35 carried beside the 5 in
		// the clip, with -100 flying up.
		Assert.Equal(bought ? 40 : 20, gs.weaponWithName("Sniper").restAmmo);
		Assert.Equal(bought ? cash - 100 : cash, gs.playerConfiguration.resource.cash);
		string screen = host.Show();
		Assert.Equal(bought, screen.Contains("label Ammo2Label: 35\n") && screen.Contains("label FlyingGoldLabel: -100\n"));
	}

	[Fact]
	public void AZombiePreparesStrikesOncePerSwingReloadsFlinchesAndDies()
	{
		Host host = Round(null, false);
		// The zombie is 3 units along z and turned 180° about y, so it faces back toward the
		// origin, within the attack range of 6 set below.
		FSMZombieAI z = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Zombies/nan_jiangshi"), new Vector3(0, 0, 3), Quaternion.Euler(0, 180, 0))).GetComponent<FSMZombieAI>();
		z.gameObject.SetActive(true);
		host.Frame();
		z.attackRange = 6; z.attackReloadTime = 1;
		ZombieAttackState attack = (ZombieAttackState)z.states["attack"];
		Func<string> inner = () => attack.innerStateMachine.currentState.GetType().Name;
		host.Frames(2);
		Assert.Same(attack, z.stateMachine.currentState);
		Assert.Equal("PrepareState", inner());
		host.Run(0.6f);
		Assert.Equal("AttackState", inner());
		// 0.6 s into the swing nothing has landed. By 1.2 s one strike of attackPoint has landed,
		// and after a full 1 s reload no second strike has been added.
		Assert.Equal(0, player.damageHasReceived);
		host.Run(0.6f);
		Assert.Equal("AttackState", inner());
		Assert.Equal(z.attackPoint, player.damageHasReceived);
		host.Run(0.5f);
		Assert.Equal("ReloadState", inner());
		host.Run(1f);
		Assert.Equal("PrepareState", inner());
		Assert.Equal(z.attackPoint, player.damageHasReceived);
		z.OnBodyAttacked(1);
		Assert.Same(z.states["hit"], z.stateMachine.currentState);
		host.Run(0.6f);
		Assert.NotSame(z.states["hit"], z.stateMachine.currentState);
		// A head hit of half the zombie's hp is expected to kill it, count as a kill and a head
		// shot, and switch its body collider off.
		z.GetComponentInChildren<ZombieHead>().SendMessage("ApplyDamage", z.hp / 2);
		Assert.Same(z.states["die"], z.stateMachine.currentState);
		Assert.False(z.isLive);
		Assert.Equal(1, player.endlessSniperSFSM.killZombieNum);
		Assert.Equal(1, player.endlessSniperSFSM.headShotsNum);
		Assert.False(z.GetComponentInChildren<ZombieBody>().GetComponent<Collider>().enabled);
		host.Run(3.1f);
		Assert.True(z == null);
	}

	// Records each swing's side with the attack clip that is playing.
	class SwingRecorder : FSMFemaleZombieAI
	{
		public string swings = "";
		/// <summary>
		/// For each enabled animation state with attack in its name, this records the side and the
		/// part of the name after the first ']'. A name without ']' is kept whole, since IndexOf
		/// gives -1. It then lets the base class strike.
		/// </summary>
		public override void attackTarget(AttackDirection side)
		{
			foreach (AnimationState s in GetComponent<Animation>()) if (s.enabled && s.name.Contains("attack")) swings += side + ":" + s.name.Substring(s.name.IndexOf(']') + 1) + " ";
			base.attackTarget(side);
		}
	}

	[Fact]
	public void ASwingStrikesFromTheSideOfItsClipAndAFreeZombieWalks()
	{
		Host host = Round(null, false);
		SwingRecorder z = ((GameObject)UnityEngine.Object.Instantiate(ZombiePrefabs.Zombie("Recorder", typeof(SwingRecorder)), new Vector3(0, 0, 3), Quaternion.Euler(0, 180, 0))).GetComponent<SwingRecorder>();
		z.gameObject.SetActive(true);
		host.Frame();
		z.attackRange = 6;
		host.Run(12);
		// Expects at least four swings in 12 s, each left with attack1 or right with attack2, with
		// both sides appearing.
		Assert.Matches("^((left:attack1|right:attack2) ){4,}$", z.swings);
		Assert.Contains("left", z.swings);
		Assert.Contains("right", z.swings);
		FSMZombieAI free = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Zombies/nan_jiangshi"), new Vector3(0, 0, 20), Quaternion.identity)).GetComponent<FSMZombieAI>();
		free.isFree = true;
		int asks = 0;
		free.GetNextFreeWalkPositionDelegate = () => { asks++; return new Vector3(5, 0, 20); };
		free.gameObject.SetActive(true);
		// Runs up to 900 frames and stops once the free zombie has walked past x = 2; the whole
		// walk to the one answered target must take a single ask.
		for (int i = 0; i < 900 && free.transform.position.x < 2; i++) host.Frame();
		Assert.Equal(1, asks);
	}

	[Fact]
	public void AZombieHitInTheFrameItAppearsTakesTheHit()
	{
		Host host = Round(null, false);
		GameObject z = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Zombies/FemaleZombie"), new Vector3(0, 0, 10), Quaternion.identity);
		z.SetActive(true);
		// The head hit lands after SetActive but before any frame has run, and it must still kill
		// the zombie and count as a head shot.
		z.GetComponentInChildren<ZombieHead>().SendMessage("ApplyDamage", 10000f);
		host.Frame();
		FSMZombieAI ai = z.GetComponent<FSMZombieAI>();
		Assert.Same(ai.states["die"], ai.stateMachine.currentState);
		Assert.Equal(1, player.endlessSniperSFSM.killZombieNum);
		Assert.Equal(1, player.endlessSniperSFSM.headShotsNum);
	}
}
