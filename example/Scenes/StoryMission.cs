// The story mission scenes: sniper_zombie_1 (mission1, Bunker: kill sumZombie) and sniper_zombie_2 (mission2, KillAll
// within missionTime, Protect). "!!!FPS Player Main", "StoryController", the story object with its events and zombies, the HUD.
using System.Collections.Generic;
using UnityEngine;

public static class StoryMissionScene
{
	[Scene("sniper_zombie_1")]
	[Scene("sniper_zombie_2")]
	static void Build()
	{
		// One builder is registered under both scene names, so it tells them apart by
		// Application.loadedLevelName. That name must already be the scene being built when the
		// builder runs.
		bool bunker = Application.loadedLevelName == "sniper_zombie_1";
		// Player: the props manager; the FPS player (tag Player) with its look, camera and weapons.
		GameObject main = Host.Obj("!!!FPS Player Main", null, typeof(AudioSource));
		// The props manager lives on the top object, together with its own music and head-shot
		// sources.
		PlayerPropsManager props = main.AddComponent<PlayerPropsManager>();
		props.musicSource = Host.Add<AudioSource>("Music", main);
		props.headShootSource = Host.Add<AudioSource>("HeadShot", main);
		props.scenMusic = new[] { new AudioClip("story_music", 60f) };
		// The attract-target prefab is built here and handed to the props manager.
		props.zombieAttractTargetObject = EngineHost.Prefab("ZombieAttractTarget", p => p.AddComponent<ZombieAttractTarget>());
		// ZombiePrefabs.Grenade is called once for each grenade component type, each with its own
		// path.
		ZombiePrefabs.Grenade<Grenade>("Prefabs/grenades_1");
		ZombiePrefabs.Grenade<HighGrenade>("Prefabs/grenades_2");
		ZombiePrefabs.Grenade<BurnGrenade>("Prefabs/grenades_3");
		// Player sits under the top object, 1.2 units up, with Ironsights and the rigid-body
		// walker added at creation.
		GameObject player = Host.Obj("Player", main, typeof(Ironsights), typeof(FPSRigidBodyWalker));
		// Layer 8 is "Player", named in the Host constructor. It is set before Look, Main Camera,
		// FPS Weapons and the weapon models are made under this object, so all of them copy layer
		// 8.
		player.tag = "Player"; player.layer = 8; player.transform.localPosition = new Vector3(0, 1.2f, 0);
		FPSPlayer fps = player.AddComponent<FPSPlayer>();
		fps.heartSource = player.AddComponent<AudioSource>();
		fps.levelLoadFadeObj = EngineHost.Prefab("LevelLoadFade", p => p.AddComponent<LevelLoadFade>());
		fps.fadeTime = 1f;
		// The chain is Player, then Look with the mouse look, then Main Camera with the camera and
		// kick. The weapons hang under the camera.
		GameObject cam = Host.Obj("Main Camera", Host.Obj("Look", player, typeof(SmoothMouseLook)), typeof(Camera), typeof(CameraKick));
		cam.tag = "MainCamera";
		fps.shadow = Host.Add<Projector>("Shadow", cam);
		// The shadow projector and the weapons holder are both children of the camera.
		PlayerWeapons weapons = Host.Add<PlayerWeapons>("FPS Weapons", cam);
		fps.weaponObj = weapons.gameObject;
		// Weapon order: index 0 is Sniper with bolt-action clip names, index 1 is SVD with AK clip
		// names.
		weapons.weaponOrder = new[] { Weapon<BoltAnimName>("Sniper", weapons.gameObject), Weapon<AKAnimName>("SVD", weapons.gameObject) };

		// The story: its events (generators of flying FSM zombies) by stage, a walker and a flyer placed in it.
		GameObject story = Host.Obj(bunker ? "mission1" : "mission2");
		// The bunker mission is Bunker with the Player enemy type and a missionTime of 0. The
		// other is KillAll with Protect and 90. Both use sumZombie 4.
		SFSM_Sniper_Zombie sfsm = story.AddComponent<SFSM_Sniper_Zombie>();
		sfsm.storyType = bunker ? SFSM_Sniper_Zombie.StoryType.Bunker : SFSM_Sniper_Zombie.StoryType.KillAll;
		sfsm.enemyType = bunker ? SFSM_Sniper_Zombie.StoryEnemyType.Player : SFSM_Sniper_Zombie.StoryEnemyType.Protect;
		sfsm.sumZombie = 4;
		sfsm.missionTime = bunker ? 0 : 90;
		// The flying-zombie template comes from ZombiePrefabs, and the lines below need it to have
		// "Body" (with a BoxCollider) and "Head" children.
		GameObject flyer = ZombiePrefabs.Zombie("fly_jiangshi", typeof(FSMFlyZombieAI));
		// The body is moved to the template's origin with a 1.2 x 1.2 x 0.6 box, and the head sits
		// 0.75 above it.
		flyer.transform.Find("Body").localPosition = Vector3.zero;
		flyer.transform.Find("Body").GetComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.6f);
		flyer.transform.Find("Head").localPosition = new Vector3(0, 0.75f, 0);
		FSMFlyZombieAI flyAI = flyer.GetComponent<FSMFlyZombieAI>();
		// Attack points are 25 in the bunker mission and 40 in the other, and speed is 2 in both.
		flyAI.attackPoint = bunker ? 25 : 40;
		flyAI.speed = 2f;
		// The FlyWave generator uses the flyer template with num 2 and deltaTime 3.
		ZombieFlyGenerator wave = Host.Add<ZombieFlyGenerator>("FlyWave", story);
		wave.zombieList = new[] { flyer.transform };
		wave.num = 2; wave.deltaTime = 3;
		// The curve generator is given the same zombieList array as the wave, not a copy of its
		// contents.
		ZombieFlyGeneratorCurve curve = Host.Add<ZombieFlyGeneratorCurve>("FlyCurve", story);
		curve.zombieList = wave.zombieList;
		// The generate curve runs from value 1 at time 0 down to 0 at time 1, matching endTime 1.
		curve.generateCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		curve.endTime = 1;
		// The wave stands 14 units ahead at height 1.2, turned 180 degrees to face -z toward the
		// player.
		wave.transform.position = new Vector3(0, 1.2f, 14);
		wave.transform.rotation = Quaternion.Euler(0, 180, 0);
		// The wave starts inactive and is only reachable through the story's state list.
		wave.gameObject.SetActive(false);
		// The last one comes from the right.
		curve.transform.position = new Vector3(5, 1.2f, 8);
		// The look direction (-5, 0, -8) added to the position (5, 1.2, 8) meets the world origin
		// on x and z, so this generator faces the player's spot.
		curve.transform.rotation = Quaternion.LookRotation(new Vector3(-5, 0, -8));
		// Like the wave, the curve generator starts inactive.
		curve.gameObject.SetActive(false);
		// State 0 lists the FlyWave generator with deltaTime 2. State 1 lists FlyCurve with
		// deltaTime 1 and also names fly_jiangshi in newZombies.
		sfsm.states = new[] {
			new SFSM_Sniper_Zombie.State { deltaTime = 2, eventList = new List<GameObject> { wave.gameObject } },
			new SFSM_Sniper_Zombie.State { deltaTime = 1, newZombies = new[] { "fly_jiangshi" }, eventList = new List<GameObject> { curve.gameObject } } };
		// The walker stands at z 12 with bodyY 1. Its clips "[1]idle", "[2]walk" and "[3]shamble"
		// loop, and the rest play once.
		ZombieAIV2 walker = Zombie<ZombieAIV2>("MaleZombie", story, new Vector3(0, 0, 12), 1f, "[1]idle", "[2]walk", "[3]shamble", "[4]attack1", "[5]attack2", "[6]hit1", "[7]hit2", "[8]fallBack");
		// The renderer used here is the one Zombie<T> added at creation.
		walker.mRenderers = new[] { walker.GetComponent<Renderer>() };
		// The flyer uses bodyY 0, so its body sits at local y 0 and its head at 0.75. Its plain
		// "idle" and "walk" clips loop too, because the wrap test only looks at the name's ending.
		ZombieFlyAI flyZombie = Zombie<ZombieFlyAI>("fly_zombie", story, new Vector3(0, 1.2f, 16), 0f, "idle", "walk", "hit", "attack", "[1]idle", "[2]walk", "[3]die");
		flyZombie.mRenderer = flyZombie.GetComponent<Renderer>();
		flyZombie.zombieSort = ZombieFlyAI.ZombieSort.fly_jiangshi;
		// The StoryController, and the same on the player, where ZombieAIV2 looks for it.
		Host.Add<StoryController>("StoryController").stories = new[] { story };
		// Both StoryController components list the same story object. The one on its own
		// "StoryController" object is the one the HUD finds by name below.
		main.AddComponent<StoryController>().stories = new[] { story };

		// The HUD under an NGUI camera, away from the world.
		GameObject root = Host.Obj("UI Root");
		// Layer 9 is "NGUI", set before any child is made so the HUD copies it. The root is moved
		// 1000 units along x.
		root.layer = 9; root.transform.position = new Vector3(1000, 0, 0);
		// The UICamera object carries both the orthographic Camera and the UICamera component.
		Camera uiCam = Host.Add<Camera>("UICamera", root);
		uiCam.orthographic = true; uiCam.gameObject.AddComponent<UICamera>();
		GameObject hud = Host.Obj("HUD", root);
		SnipUIManager ui = hud.AddComponent<SnipUIManager>();
		props.snipUIManager = ui;
		ui.playerPropsManager = props;
		ui.itemMessageReciever = main;
		// This Find returns the StoryController object made just above, not the component on the
		// player's top object.
		ui.storyController = GameObject.Find("StoryController").GetComponent<StoryController>();
		ui.pauseUIParent = hud.transform;
		// The pause panel is the same prefab the endless scene builds.
		ui.pauseUI = EndlessSniperScene.PausePanel().transform;
		ui.hurtFadeController = hud.AddComponent<HurtFadeController>();
		// The hurt sprite starts at alpha 0, so Host.Show marks it as faded.
		ui.hurtFadeController.hurtSprite = Host.Sprite(hud, "HurtFade", "hurt");
		ui.hurtFadeController.hurtSprite.alpha = 0;
		GameObject controls = Host.Obj("Controls", hud);
		// hideUIs contains only "Controls", so only widgets built under Controls belong to it. The
		// crosshair and feedback sprites hang directly under HUD.
		ui.hideUIs = new[] { controls };
		ui.healthGameObject = Host.Obj("Health", controls);
		ui.healthSlider = Host.Slider(ui.healthGameObject, "HealthBar");
		ui.proofGameObject = Host.Obj("Proof", controls);
		ui.proofSlider = Host.Slider(ui.proofGameObject, "ProofBar");
		ui.killNumObject = Host.Obj("KillNum", controls);
		ui.killNumLabel = Host.Label(ui.killNumObject, "KillNumLabel");
		ui.missionTimeObject = Host.Obj("MissionTime", controls);
		ui.missionTimeLabel = Host.Label(ui.missionTimeObject, "MissionTimeLabel");
		ui.killAllOrProtectSprite = Host.Sprite(controls, "KillAllOrProtect");
		ui.ammoObject = Host.Obj("Ammo", controls);
		ui.weapinSprite = Host.Sprite(ui.ammoObject, "WeaponIcon");
		ui.ammoLabel = Host.Label(ui.ammoObject, "AmmoLabel");
		// Here the shake component sits on the ammo label's own object.
		SnipUIAmmoShake shake = ui.ammoLabel.gameObject.AddComponent<SnipUIAmmoShake>();
		shake.widget = ui.ammoLabel; shake.snipUIManager = ui;
		ui.ammo2Label = Host.Label(ui.ammoObject, "Ammo2Label");
		ui.ammoBg = Host.Sprite(ui.ammoObject, "AmmoBg");
		ui.hasGoldenClipSign = Host.Label(ui.ammoObject, "GoldenClipSign", "golden clip");
		ui.flyGoldOriginal = EngineHost.Prefab("FlyGold", p => {
			FlyingGoldController f = p.AddComponent<FlyingGoldController>();
			f.label = Host.Label(p, "FlyGoldLabel"); f.sprite = Host.Sprite(p, "FlyGoldIcon", "cash"); });
		// The grenade button sends throwNormalGrenade to the HUD and also holds its icon and
		// count.
		ui.grenadeBtnObject = Host.Button(controls, "grenadeBtn", hud, "throwNormalGrenade");
		ui.grenadeSprite = Host.Sprite(ui.grenadeBtnObject, "GrenadeIcon", "grenade");
		ui.grenadeNumLabel = Host.Label(ui.grenadeBtnObject, "GrenadeNum");
		ui.itemSlots = new SnipUIItemSlot[3];
		for (int i = 0; i < 3; i++)
		{
			// Without a function name, Host.Button adds no UIButtonMessage. The next line adds one
			// with only OnItemClick set and no target.
			GameObject b = Host.Button(controls, "ItemSlot" + i);
			b.AddComponent<UIButtonMessage>().functionName = "OnItemClick";
			ui.itemSlots[i] = b.AddComponent<SnipUIItemSlot>();
			ui.itemSlots[i].label = Host.Label(b, "ItemSlot" + i + "Num");
			ui.itemSlots[i].sprite = Host.Sprite(b, "ItemSlot" + i + "Icon");
		}
		Host.Button(controls, "aimBtn", hud, "OnAim");
		// At this point Host.Button has added a single UIButtonMessage, so GetComponent returns
		// that one and it becomes the press trigger. The release message must be added only after
		// this line.
		GameObject fire = Host.Button(controls, "fireBtn", hud, "OnStartFire");
		fire.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
		// The second UIButtonMessage on the fire button sends OnStopFire to the HUD on release.
		UIButtonMessage stop = fire.AddComponent<UIButtonMessage>();
		stop.target = hud; stop.functionName = "OnStopFire"; stop.trigger = UIButtonMessage.Trigger.OnRelease;
		Host.Button(controls, "reloadBtn", hud, "OnReload");
		Host.Button(controls, "buyAmmoBtn", hud, "OnBuyAmmo");
		Host.Button(controls, "pauseBtn", hud, "OnPause");
		// The switch button sends OnSwipWeapon to the HUD and carries its own "switchWeapon"
		// sprite.
		ui.switchBtn = Host.Button(controls, "switchBtn", hud, "OnSwipWeapon");
		ui.switchBtn.AddComponent<UISprite>().spriteName = "switchWeapon";
		ui.switchWeaponHelperLeft = Host.Sprite(controls, "SwitchHelperLeft", "hand").gameObject;
		ui.switchWeaponHelperRight = Host.Sprite(controls, "SwitchHelperRight", "hand").gameObject;
		ui.aimWeaponHelperLeft = Host.Sprite(controls, "AimHelperLeft", "hand").gameObject;
		ui.aimWeaponHelperRight = Host.Sprite(controls, "AimHelperRight", "hand").gameObject;
		ui.zombieAttractHelper = Host.Sprite(controls, "ZombieAttractHelper", "hand").gameObject;
		ui.luckOfAmmoNotify = Host.Label(controls, "LuckOfAmmoNotify", "out of ammo: buy more").gameObject;
		ui.luckOfAmmoNotify.SetActive(false);
		// Only the ammo group and the grenade button are listed for mirroring.
		hud.AddComponent<LeftRightUIController>().mirrorObjects = new[] { ui.ammoObject.transform, ui.grenadeBtnObject.transform };
		ui.crossHairManager = Host.Add<CrossHairManager>("CrossHair", hud);
		Host.Sprite(ui.crossHairManager.gameObject, "CrossHairSprite", "crosshair");
		// The crosshair object carries both its sprite child and SnipScreenMask.
		ui.crossHairManager.gameObject.AddComponent<SnipScreenMask>();
		ui.hurtDirectorController = Host.Add<HurtDirectorController>("HurtDirector", hud);
		ui.hurtDirectorController.directorSprite = Host.Sprite(ui.hurtDirectorController.gameObject, "HurtDirectorSprite", "hurtDirection");
		ui.dogBitController = Host.Add<DogBitController>("Bit", hud);
		ui.dogBitController.bitSprite = Host.Sprite(ui.dogBitController.gameObject, "BitSprite", "bit");
		ui.headShotUIController = Host.Add<HeadShotUIController>("HeadShot", hud);
		ui.headShotUIController.headShotSprite = Host.Sprite(ui.headShotUIController.gameObject, "HeadShotSprite", "headshot");
		ui.headShotUIController.goldLabel = Host.Label(ui.headShotUIController.gameObject, "HeadShotGold");
		ui.killStreakUIController = Host.Add<KillStreakUIController>("KillStreak", hud);
		ui.killStreakUIController.streakSprite = Host.Sprite(ui.killStreakUIController.gameObject, "KillStreakSprite", "killStreak");
		ui.killStreakUIController.numLabel = Host.Label(ui.killStreakUIController.gameObject, "KillStreakNum");
		ui.newZombieTypeController = Host.Add<NewZombieTypeController>("NewZombieType", hud);
		// The new-zombie popup gets a collider so it can be touched, and two sprites. It starts
		// inactive.
		ui.newZombieTypeController.gameObject.AddComponent<BoxCollider>();
		ui.newZombieTypeController.zombieSprites = new[] { Host.Sprite(ui.newZombieTypeController.gameObject, "NewZombie0"), Host.Sprite(ui.newZombieTypeController.gameObject, "NewZombie1") };
		ui.newZombieTypeController.gameObject.SetActive(false);
		// The success and failure signs are built inactive.
		ui.successSignObject = Host.Sprite(hud, "SuccessSign", "missionSuccess").gameObject;
		ui.successSignObject.SetActive(false);
		ui.failedSignObject = Host.Sprite(hud, "FailedSign", "missionFailed").gameObject;
		ui.failedSignObject.SetActive(false);
	}

	// A weapon model: its clips under the names its ObjectAnimName gives; shots pass through the HUD and the player.
	static GameObject Weapon<T>(string name, GameObject parent) where T : ObjectAnimName
	{
		// Each weapon model is an object with an Animation under the parent, here the weapons
		// holder.
		GameObject w = Host.Obj(name, parent, typeof(Animation));
		// The ObjectAnimName subclass is added first, because its getters supply the clip names.
		T names = w.AddComponent<T>();
		// The fire, reload and ready clips are added under the names T returns, each with 0.5f.
		foreach (string clip in new[] { names.GetFire(), names.GetReLoad(), names.GetReady() }) w.GetComponent<Animation>().AddClip(clip, 0.5f);
		// The mask keeps every layer except 8 ("Player") and 9 ("NGUI").
		w.AddComponent<WeaponBehavior>().bulletMask = ~((1 << 8) | (1 << 9));
		return w;
	}

	// A zombie placed in the story, facing the player: its clips (idle and walk loop; attacks strike halfway), a renderer, body box and head sphere at bodyY.
	static T Zombie<T>(string name, GameObject story, Vector3 position, float bodyY, params string[] clips) where T : Component
	{
		// The zombie object carries both the Animation and the Renderer components.
		GameObject z = Host.Obj(name, story, typeof(Animation), typeof(Renderer));
		// Layer 21 is "Zombie", set before Body and Head are created, so both copy it.
		z.tag = "Zombie"; z.layer = 21;
		z.transform.position = position; z.transform.rotation = Quaternion.Euler(0, 180, 0);
		foreach (string c in clips)
		{
			// A clip loops when its name ends in idle, walk or shamble, so "[3]shamble" loops
			// while "[8]fallBack" and "[3]die" play once.
			AnimationClip clip = z.GetComponent<Animation>().AddClip(c, 1f, c.EndsWith("idle") || c.EndsWith("walk") || c.EndsWith("shamble") ? WrapMode.Loop : WrapMode.Once);
			// The match is on "attack" anywhere in the name, so "[4]attack1", "[5]attack2" and the
			// flyer's plain "attack" each get an attackTarget event at 0.5.
			if (c.Contains("attack")) clip.AddEvent(new AnimationEvent { functionName = "attackTarget", time = 0.5f });
		}
		// The body box is 0.8 x 1.2 x 0.5 and sits at bodyY, tagged ZombieBody.
		GameObject body = Host.Obj("Body", z, typeof(BoxCollider), typeof(ZombieBody));
		body.tag = "ZombieBody"; body.transform.localPosition = new Vector3(0, bodyY, 0);
		body.GetComponent<BoxCollider>().size = new Vector3(0.8f, 1.2f, 0.5f);
		GameObject head = Host.Obj("Head", z, typeof(SphereCollider), typeof(ZombieHead));
		// The head sphere has radius 0.2 and sits 0.75 above the body. For the walker, with bodyY
		// 1, that puts it at local y 1.75.
		head.tag = "ZombieHead"; head.transform.localPosition = new Vector3(0, bodyY + 0.75f, 0);
		head.GetComponent<SphereCollider>().radius = 0.2f;
		// The AI component T is added last, after its clips and colliders exist, and then
		// returned.
		return z.AddComponent<T>();
	}
}
