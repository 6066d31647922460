/*
 * Plays the mission scenes and checks combat, items, zombie behaviour and how a mission ends. All
 * tests share the GameSetting singleton through Gs and Wc. Start builds a fresh Host and prefs
 * file, rereads the settings, clears GameSetting.nextMission and runs any setup before the scene
 * loads, then gives the scene three frames to start. Hit damages the object named Player and can
 * place an attacker at a point, so effects that depend on direction can be checked. Screens are
 * read through host.Show, and components are found by object name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryMissionTests
{
	static GameSetting Gs { get { return GameSetting.GetInstance(); } }
	static WeaponConfiguration Wc { get { return Gs.weaponConfiguration; } }

	// A fresh engine and saved game (after setup), then the mission scene a few frames in.
	static Host Start(string scene, System.Action<GameSetting> setup = null)
	{
		Host host = new Host(Path.GetTempFileName(), 1, new StringWriter());
		Gs.refreshGameSetting();
		// nextMission is static and would otherwise carry over between tests, so the
		// end-of-mission test reads only the value its own mission sets.
		GameSetting.nextMission = null;
		if (setup != null) setup(Gs);
		host.Load(scene);
		host.Frames(3);
		return host;
	}

	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static FPSPlayer Player { get { return Find<FPSPlayer>("Player"); } }
	static PlayerPropsManager Props { get { return Find<PlayerPropsManager>("!!!FPS Player Main"); } }
	static float Alpha(string sprite) { return Find<UISprite>(sprite).alpha; }

	// Hits the player from a point (null: no source).
	static void Hit(float amount, Vector3? from = null)
	{
		Component source = null;
		// Passing a point creates an Attacker object there as the damage source; without one the
		// source is null.
		if (from.HasValue) { source = new GameObject("Attacker").transform; source.transform.position = from.Value; }
		Player.ApplyDamage(new Damage(amount, source));
	}

	[Fact]
	public void AZombieShotDeadCountsForTheMission()
	{
		Host host = Start("sniper_zombie_1");
		SFSM_Sniper_Zombie story = Find<SFSM_Sniper_Zombie>("mission1");
		ZombieAIV2 walker = Find<ZombieAIV2>("MaleZombie");
		// Up to eight shots 1.3 seconds apart, stopping as soon as the walker's hp reaches zero.
		for (int i = 0; i < 8 && walker.hp > 0; i++)
		{
			host.Command("press fireBtn");
			host.Command("release fireBtn");
			host.Run(1.3f);
		}
		Assert.True(walker.hp <= 0);
		Assert.Equal(1, story.killZombieNum);
		Assert.Contains("label KillNumLabel: 3/4\n", host.Show());
	}

	[Fact]
	public void TheWeaponPlaysItsReadyFireAndReloadClips()
	{
		Host host = Start("sniper_zombie_1");
		Assert.Contains("animation Sniper: [000266]Ready\n", host.Show());
		host.Command("press fireBtn");
		Assert.Contains("animation Sniper: [000246]Fire\n", host.Show());
		host.Command("release fireBtn");
		// Three seconds after firing, the reload button plays the reload clip.
		host.Run(3);
		host.Command("click reloadBtn");
		Assert.Contains("animation Sniper: [000261]Reload\n", host.Show());
	}

	[Fact]
	public void ArmourTakesHitsFirstHealingIsCappedAndASideHitShowsItsDirection()
	{
		Host host = Start("sniper_zombie_1", gs => gs.playerConfiguration.bulletProof.itemId = "300001");
		FPSPlayer p = Player;
		// Vest 300001 gives 50 armour points, which take hits before health does: 50 - 30 = 20,
		// then a further 30 empties the armour without reaching health.
		Assert.Equal(50, p.proofPoints);
		Hit(30);
		Assert.Equal(new[] { 20f, 100f }, new[] { p.proofPoints, p.hitPoints });
		Hit(30);
		Assert.Equal(new[] { 0f, 100f }, new[] { p.proofPoints, p.hitPoints });
		// With the armour gone, the hit comes off health (100 to 70). From z = 10 the direction
		// sprite stays hidden, while a hit from x = 5 shows it.
		Hit(30, new Vector3(0, 1.2f, 10));
		host.Frame();
		Assert.Equal(70, p.hitPoints);
		Assert.Equal(0, Alpha("HurtDirectorSprite"));
		Hit(10, new Vector3(5, 1.2f, 0));
		host.Frame();
		Assert.True(Alpha("HurtDirectorSprite") > 0);
		string screen = host.Show();
		Assert.Contains("slider HealthBar: 0.6\n", screen);
		Assert.Contains("slider ProofBar: 0\n", screen);
		// Healing 100 from 60 stops at 100.
		p.HealPlayer(100);
		Assert.Equal(100, p.hitPoints);
		Assert.Contains("slider HealthBar: 1\n", host.Show());
	}

	[Fact]
	public void ItemsSpendOneEachAndAreRefusedWhenTheyCannotWork()
	{
		Host host = Start("sniper_zombie_1", gs => {
			gs.rewardItems(Wc.headLargen, 1);
			gs.rewardItems(Wc.timeFreeze, 2);
			gs.rewardItems(Wc.zombieAttractTarget, 2);
		});
		PlayerPropsManager props = Props;
		System.Func<WeaponConfiguration.ShopItem, int> num = item => Gs.getPackItemNum(item.id);
		System.Action<string> use = message => { props.SendMessage(message); host.Run(0.6f); };
		// At full health the Medkit is refused, and its count of 2 stays.
		use("healthRecover");
		Assert.Equal(2, num(Wc.healthRecover));
		Hit(60);
		// Used in the same moment, only the Medkit is spent; the head item is refused, and its
		// count and rate stay unchanged.
		props.healthRecover();
		props.useHeadLargen();
		Assert.Equal(1, num(Wc.healthRecover));
		Assert.Equal(1, num(Wc.headLargen));
		Assert.Equal(1f, props.headLargenRate);
		host.Run(0.6f);
		Assert.Equal(100, Player.hitPoints);
		// Spaced 0.6 seconds apart, both items work: the head item doubles the rate, and time
		// freeze slows zombies to 0.4.
		use("useHeadLargen");
		use("timeFreeze");
		Assert.Equal(0.4f, props.zombieMotionSpeed);
		Assert.Equal(2f, props.headLargenRate);
		Assert.Equal(0, num(Wc.headLargen));
		// A second freeze while one is running and a second decoy while one is out are refused, so
		// each count drops by one only.
		use("timeFreeze");
		use("throwZombieAttracTarget");
		use("throwZombieAttracTarget");
		Assert.Equal(1, num(Wc.timeFreeze));
		Assert.Equal(1, num(Wc.zombieAttractTarget));
		// Once the freeze time has passed, both effects are back at 1.
		host.Run(props.timeFreezeDuration);
		Assert.Equal(1f, props.zombieMotionSpeed);
		Assert.Equal(1f, props.headLargenRate);
		// Grenades from the button: one per half second, none once the pack is empty.
		host.Command("click grenadeBtn");
		// The second click comes within half a second and is refused, so the pack's 3 grenades
		// drop only to 2. Three more spaced tries empty the pack, and the last one finds none.
		host.Command("click grenadeBtn");
		Assert.Equal(2, num(Wc.normalGrenade));
		for (int i = 0; i < 3; i++) { host.Run(0.6f); host.Command("click grenadeBtn"); }
		Assert.Equal(0, num(Wc.normalGrenade));
		Assert.Contains("label GrenadeNum: 0\n", host.Show());
		// Rereading shows that the spent counts were saved.
		Gs.refreshGameSetting();
		Assert.Equal(0, num(Wc.normalGrenade));
		Assert.Equal(1, num(Wc.healthRecover));
	}

	[Fact]
	public void NoHealingInAProtectMission()
	{
		Host host = Start("sniper_zombie_2");
		// sniper_zombie_2 runs in protect mode, where the item slot shows no count.
		Assert.True(Find<StoryController>("StoryController").isProtectMode);
		Assert.DoesNotContain("ItemSlot0Num", host.Show());
		Hit(50);
		// Neither the item, the heal nor the slot click restores health, and the Medkit count
		// stays at 2.
		Props.healthRecover();
		Player.HealPlayer(50);
		host.Command("click ItemSlot0");
		Assert.Equal(50, Player.hitPoints);
		Assert.Equal(2, Gs.getPackItemNum(Wc.healthRecover.id));
	}

	[Fact]
	public void AWalkerOfAnotherKindFlinchesWithItsOwnClipAndThrowsAtThePlayer()
	{
		Host host = Start("sniper_zombie_1");
		ZombieAIV2 walker = Find<ZombieAIV2>("MaleZombie");
		// Changing the kind makes the hit play that kind's own clip.
		walker.zombieSort = ZombieAIV2.ZombieSort.crawl_jiangshi;
		walker.GetComponentInChildren<ZombieBody>().SendMessage("ApplyDamage", 1f);
		Assert.Contains("animation MaleZombie: [6]hit1\n", host.Show());
		walker.zombieSort = ZombieAIV2.ZombieSort.remote_jiangshi;
		// A bare Rock is thrown from the walker's own position, and its velocity points up and
		// toward negative z.
		walker.throwObject = new GameObject("Rock");
		walker.throwTransform = walker.transform;
		walker.attackTarget(ZombieAIV2.AttackDirection.unknow);
		host.Frame();
		Vector3 v = GameObject.Find("Rock(Clone)").GetComponent<Rigidbody>().velocity;
		Assert.True(v.y > 0 && v.z < 0);
	}

	[Fact]
	public void AFlyerGoesOnWithoutThePlayersPropsAndIdlesWhenItsTargetIsGone()
	{
		Host host = new Host(Path.GetTempFileName(), 1, new StringWriter());
		Gs.refreshGameSetting();
		host.Load("sniper_zombie_1");
		ZombieFlyAI flyer = Find<ZombieFlyAI>("fly_zombie");
		GameObject main = GameObject.Find("!!!FPS Player Main");
		// The props object is renamed before the first frame, so it can't be found under its usual
		// name; the flyer still has to advance more than one unit in half a second.
		main.name = "Main";
		host.Frame();
		Vector3 from = flyer.transform.position;
		host.Run(0.5f);
		Assert.True(flyer.transform.position.z < from.z - 1);
		// With the player destroyed, the flyer drops to Idle within two frames.
		Object.Destroy(Player.gameObject);
		host.Frames(2);
		Assert.Equal(ZombieFlyAI.State.Idle, flyer.state);
	}

	[Fact]
	public void ZombiesTurnToTheDecoyUntilItDies()
	{
		Host host = Start("sniper_zombie_2", gs => gs.rewardItems(Wc.zombieAttractTarget, 1));
		host.Run(0.5f);
		// The decoy lands 8 units ahead, at (0, 1.2, 8).
		Props.throwZombieAttracTarget();
		ZombieAttractTarget decoy = Props.zombieAttractTarget;
		Assert.Equal(new Vector3(0, 1.2f, 8), decoy.transform.position);
		// Nine seconds let both flyers and the walker get within 2.1 units of the decoy, while the
		// player takes no damage.
		host.Run(9f);
		FSMFlyZombieAI[] flyers = Object.FindObjectsOfType(typeof(FSMFlyZombieAI)).Cast<FSMFlyZombieAI>().ToArray();
		Assert.Equal(2, flyers.Length);
		Assert.All(flyers, z => Assert.Same(decoy.gameObject, z.GetTargetObject()));
		Assert.All(flyers, z => Assert.True(Vector3.Distance(z.transform.position, decoy.transform.position) < 2.1f));
		Transform walker = GameObject.Find("MaleZombie").transform;
		Assert.True(Vector3.Distance(walker.position, decoy.transform.position) < 2.1f);
		Assert.Equal(100, Player.hitPoints);
		// Once it dies they turn back to the player.
		decoy.ApplyDamage(new Damage(decoy.hp, null));
		host.Run(3f);
		// Unity's overloaded == makes a destroyed object compare equal to null.
		Assert.True(decoy == null);
		Assert.Null(Props.zombieAttractTarget);
		Assert.All(flyers, z => Assert.Same(GameObject.FindWithTag("Player"), z.GetTargetObject()));
		// The walker heads back toward the player, below z = 7.5.
		Assert.True(walker.position.z < 7.5f);
	}

	public enum End { KillsReached, TimeUp, PlayerDies, Exit }

	[Theory]
	[InlineData(End.KillsReached)]
	[InlineData(End.TimeUp)]
	[InlineData(End.PlayerDies)]
	[InlineData(End.Exit)]
	public void TheMissionEndsAndLeavesForGamePanel(End end)
	{
		// At tutorial state 48 the exit button does not leave, which the Exit case checks before
		// raising the state to 49. The time-up case uses the sniper_zombie_2 scene.
		Host host = Start(end == End.TimeUp ? "sniper_zombie_2" : "sniper_zombie_1", gs => gs.playerConfiguration.tutorialsState = 48);
		GameObject storyObject = Find<StoryController>("StoryController").currentStoryGameObject;
		SFSM_Sniper_Zombie story = storyObject.GetComponent<SFSM_Sniper_Zombie>();
		PlayerConfiguration player = Gs.playerConfiguration;
		if (end == End.Exit)
		{
			host.Command("click pauseBtn");
			Assert.Contains("slider SensitivitySlider", host.Show());
			host.Command("click ExitBtn");
			host.Run(0.5f);
			Assert.Equal("sniper_zombie_1", Application.loadedLevelName);
			player.tutorialsState = 49;
			host.Command("click ExitBtn");
			host.Run(0.5f);
			Assert.Equal("GamePanel", Application.loadedLevelName);
			return;
		}
		// Four batches of 10 kills reach the goal, a mission time of two seconds runs out, and 150
		// damage is more than the 100 health.
		if (end == End.KillsReached) for (int i = 0; i < 4; i++) storyObject.SendMessage("addKills", 10);
		if (end == End.TimeUp) story.missionTime = 2;
		if (end == End.PlayerDies) Hit(150);
		// Allows up to 150 frames for the story to report that it is over.
		for (int i = 0; i < 150 && !story.isOver; i++) host.Frame();
		bool won = end == End.KillsReached;
		Assert.True(story.isOver);
		Assert.Contains(won ? "sprite SuccessSign" : "sprite FailedSign", host.Show());
		Assert.Equal(won, player.missionPrecess[0]);
		Assert.Equal(won ? 0 : 1, player.deaths);
		// A win marks the first mission done, counts no death, points nextMission at mission2 and
		// gives 40 experience. A loss counts one death and points nextMission back at the same
		// story object.
		Assert.Equal(won ? "mission2" : storyObject.name, GameSetting.nextMission.name);
		if (won) Assert.Equal(40, story.exp);
		// After 3.6 seconds the scene leaves for GamePanel, and the reread shows that the result
		// was saved.
		host.Run(3.6f);
		Assert.Equal("GamePanel", Application.loadedLevelName);
		Gs.refreshGameSetting();
		Assert.Equal(won, Gs.playerConfiguration.missionPrecess[0]);
	}
}
