/*
 * Builds the endless_sniper scene when the Host's scene registry calls Build: a ground box, the
 * player object with its camera, audio sources and two rifles, an inactive story of zombie
 * generators, and an NGUI HUD. EndlessSniperController is the hub: Build and BuildHud wire the
 * rifles, the story SFSM, the UI manager and the camera kick-back into it, and the UI manager
 * points back at it. Buttons on the HUD send their messages to the HUD object, while those inside
 * the best-wave and pause prefabs send to the prefab itself. PausePanel is public because the
 * story mission scenes reuse it. Host.Obj copies the parent's layer onto each new child, so the UI
 * Root gets its layer before anything is made under it.
 */
using System.Collections.Generic;
using UnityEngine;

// The endless_sniper scene: the player ("EndlessSniperController" with camera and rifles), the waves ("Story" with its
// generators on a line ahead), the HUD and its popups. Zombies spawn 10-15 units ahead and walk at the camera's line of fire.
public static class EndlessSniperScene
{
	[Scene("endless_sniper")]
	static void Build()
	{
		// Called first, before any object of the scene is built.
		ZombiePrefabs.Register();
		// The ground box is 200 x 1 x 200 and centred at y -0.5, so its top face lies at y = -0.5
		// + 0.5 = 0. It sits on the "Ground" layer, which the rifles' bullet mask includes.
		GameObject ground = Host.Obj("Ground", null, typeof(BoxCollider));
		ground.layer = LayerMask.NameToLayer("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);

		// The player at eye height: controller and camera turn; the camera looks along +z.
		GameObject player = Host.Obj("EndlessSniperController", null, typeof(AudioSource));
		// The controller object is tagged Player and placed 1.75 units up at the world origin. The
		// camera below is its child, so it moves and turns with it.
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1.75f, 0);
		EndlessSniperController c = player.AddComponent<EndlessSniperController>();
		EndlessSniperCameraController look = player.AddComponent<EndlessSniperCameraController>();
		// The camera gets the kick-back component, and the controller keeps a reference to it.
		GameObject cam = Host.Obj("Main Camera", player, typeof(Camera));
		cam.tag = "MainCamera";
		c.endlessSniperCameraKickBack = cam.AddComponent<EndlessSniperCameraKickBack>();
		c.nonScopeFV = 60;
		c.fadeTime = 0.5f;
		c.levelLoadFadeObj = EngineHost.Prefab("LevelLoadFade", p => p.AddComponent<LevelLoadFade>());
		c.musicSource = Host.Add<AudioSource>("Music", player);
		c.missionEffectSource = Host.Add<AudioSource>("MissionEffect", player);
		c.headShootSource = Host.Add<AudioSource>("HeadShot", player);
		c.heartSource = Host.Add<AudioSource>("Heart", player);
		c.scenMusic = new[] { new AudioClip("endless_music", 60) };
		// The rifles hang under the camera through "FPS Weapons", so they follow the view.
		GameObject weapons = Host.Obj("FPS Weapons", cam);
		GameObject blood = EngineHost.Prefab("BigBlood");
		List<EndlessSniperWeaponBehavior> rifles = new List<EndlessSniperWeaponBehavior>();
		// The two rifles are made in the order Sniper, SVD. The scope's gun sprites further down
		// use the same order.
		foreach (string name in new[] { "Sniper", "SVD" })
		{
			EndlessSniperWeaponBehavior w = Host.Add<EndlessSniperWeaponBehavior>(name, weapons);
			w.endlessSniperController = c;
			w.bulletSpeed = 100;
			w.minFV = 30; w.maxFV = 8;
			w.bigBloodObject = blood;
			// The bullet mask is the bits of the Zombie (21), World Collision (10) and Ground (16)
			// layers named in the Host constructor. That gives 2097152 + 1024 + 65536 = 2163712.
			w.bulletMask = (1 << LayerMask.NameToLayer("Zombie")) | (1 << LayerMask.NameToLayer("World Collision")) | (1 << LayerMask.NameToLayer("Ground"));
			rifles.Add(w);
		}
		// The rifles are stored in the same order in which they were made.
		c.endlessSniperWeaponBehaviors = rifles.ToArray();

		// The waves: six generators 10 to 15 units ahead, facing the player.
		GameObject story = Host.Obj("Story");
		// The controller reaches the wave state machine through this reference.
		EndlessSniperSFSM sfsm = story.AddComponent<EndlessSniperSFSM>();
		c.endlessSniperSFSM = sfsm;
		// The initial state has deltaTime 2 and the front warning word turned on. The generators
		// are added to its eventList below.
		sfsm.state = new EndlessSniperSFSM.State { deltaTime = 2, warningFrontWord = true };
		for (int i = 0; i < 6; i++)
		{
			GameObject g = Host.Obj("Generator" + (i + 1), story, typeof(EndlessSniperZombieGenerator));
			// For i = 0..5 the generators stand at z = 10..15 on the player's line of sight.
			// Generator6 is at z 15.
			g.transform.position = new Vector3(0, 0, 10 + i);
			// A 180-degree turn about y makes each generator face -z, back toward the player at
			// the origin.
			g.transform.rotation = Quaternion.Euler(0, 180, 0);
			sfsm.state.eventList.Add(g);
		}
		// The story is deactivated only after all of its generators exist, so the whole subtree
		// starts inactive. EndlessSniperStoryController is the only object given a reference to it
		// here.
		story.SetActive(false);
		Host.Add<EndlessSniperStoryController>("EndlessSniperStoryController").storyObject = story;

		// BuildHud needs the controller and the camera controller already built, because it writes
		// into both.
		BuildHud(c, look);
	}

	/// <summary>
	/// fn must not be null. Only with a function does Host.Button add the UIButtonMessage whose
	/// trigger is set here, and the default trigger is OnClick.
	/// </summary>
	static GameObject Btn(GameObject parent, string name, GameObject target, string fn, UIButtonMessage.Trigger t = UIButtonMessage.Trigger.OnClick)
	{
		GameObject b = Host.Button(parent, name, target, fn);
		b.GetComponent<UIButtonMessage>().trigger = t;
		return b;
	}

	/// <summary>
	/// Builds the UI root, UI camera and HUD, and links the HUD manager and the controller to each
	/// other.
	/// </summary>
	static void BuildHud(EndlessSniperController c, EndlessSniperCameraController look)
	{
		// The root's layer is set to NGUI right after it is made. Everything made under it
		// afterwards copies that layer through Host.Obj.
		GameObject root = Host.Obj("UI Root", null, typeof(UIRoot));
		root.layer = LayerMask.NameToLayer("NGUI");
		// The UI root is lifted 1000 units above the play area.
		root.transform.position = new Vector3(0, 1000, 0);
		// The UI camera is orthographic with size 1.
		GameObject uiCam = Host.Obj("UICamera", root, typeof(Camera), typeof(UICamera));
		uiCam.GetComponent<Camera>().orthographic = true;
		uiCam.GetComponent<Camera>().orthographicSize = 1;
		// The look controller is given the UI camera as the one it ignores.
		look.ignoreCamera = uiCam.GetComponent<Camera>();
		GameObject hud = Host.Obj("EndlessSniperUIManager", root);
		EndlessSniperUIManager ui = hud.AddComponent<EndlessSniperUIManager>();
		c.endlessSniperUIManager = ui;
		ui.endlessSniperController = c;
		ui.itemMessageReciever = c.gameObject;
		// Pause UI, best-wave popup and warning words all use the HUD transform as their parent.
		ui.pauseUIParent = ui.bestWaveParent = ui.warningObjectParent = hud.transform;

		ui.healthGameObject = Host.Obj("Health", hud);
		ui.healthSlider = Host.Slider(ui.healthGameObject, "HealthSlider");
		ui.proofGameObject = Host.Obj("Armour", hud);
		ui.proofSlider = Host.Slider(ui.proofGameObject, "ArmourSlider");
		ui.killNumLabel = Host.Label(hud, "KillNumLabel");
		ui.missionTimeLabel = Host.Label(hud, "WaveLabel");
		ui.killAllOrProtectSprite = Host.Sprite(hud, "KillAllSprite");
		ui.ammoObject = Host.Obj("Ammo", hud);
		ui.weapinSprite = Host.Sprite(ui.ammoObject, "WeaponSprite");
		ui.ammoLabel = Host.Label(ui.ammoObject, "AmmoLabel");
		ui.ammo2Label = Host.Label(ui.ammoObject, "Ammo2Label");
		ui.ammoBg = Host.Sprite(ui.ammoObject, "AmmoBg");
		// The golden-clip sign is a label whose text is "=".
		ui.hasGoldenClipSign = Host.Label(ui.ammoObject, "GoldenClipSign", "=");
		EndlessSnipUIAmmoShake shake = ui.ammoObject.AddComponent<EndlessSnipUIAmmoShake>();
		shake.widget = ui.ammoLabel; shake.endlessSniperUIManager = ui;
		// Buy-ammo, grenade, aim, reload and pause buttons all send their function names to the
		// HUD object on click.
		Btn(ui.ammoObject, "BuyAmmoBtn", hud, "OnBuyAmmo");
		ui.luckOfAmmoNotify = Host.Label(hud, "LuckOfAmmoNotify", "Out of ammo: buy more").gameObject;
		ui.luckOfAmmoNotify.SetActive(false);
		ui.grenadeBtnObject = Btn(hud, "GrenadeBtn", hud, "throwNormalGrenade");
		ui.grenadeNumLabel = Host.Label(ui.grenadeBtnObject, "GrenadeNumLabel");
		GameObject aim = Btn(hud, "AimBtn", hud, "OnAim");
		GameObject reload = Btn(hud, "ReloadBtn", hud, "OnReload");
		Btn(hud, "PauseBtn", hud, "OnPause");
		// Only the aim and reload buttons are listed for mirroring.
		hud.AddComponent<LeftRightUIController>().mirrorObjects = new[] { aim.transform, reload.transform };
		ui.switchWeaponHelperLeft = Host.Obj("SwitchHelperLeft", hud);
		ui.switchWeaponHelperRight = Host.Obj("SwitchHelperRight", hud);
		ui.aimWeaponHelperLeft = Host.Obj("AimHelperLeft", hud);
		ui.aimWeaponHelperRight = Host.Obj("AimHelperRight", hud);
		ui.switchBtn = Host.Obj("SwitchBtn", hud);
		ui.zombieAttractHelper = Host.Obj("ZombieAttractHelper", hud);

		// The scope: hidden until the aim button; fire and zoom work inside it.
		ui.endlessSniper = Host.Obj("Scope", hud);
		// The scope sprite starts at alpha 0, so Host.Show lists it with "(alpha 0)".
		UISprite scope = Host.Sprite(ui.endlessSniper, "ScopeSprite", "scope");
		scope.alpha = 0;
		Btn(ui.endlessSniper, "FireBtn", hud, "OnStartFire", UIButtonMessage.Trigger.OnPress);
		// The zoom slider starts at 0 and reports changes to the HUD through OnUpdateFV. The
		// BoxCollider added next lets it take touches.
		UISlider zoom = Host.Slider(ui.endlessSniper, "ZoomSlider", 0);
		zoom.eventReceiver = hud; zoom.functionName = "OnUpdateFV";
		zoom.gameObject.AddComponent<BoxCollider>();
		// At this point the only colliders in the scope are FireBtn's, from Host.Button, and
		// ZoomSlider's. Both are turned off, so neither responds until something enables them
		// again. The gun sprites added later get no collider.
		foreach (Collider col in ui.endlessSniper.GetComponentsInChildren<Collider>()) col.enabled = false;
		ui.endlessSniperScopeViewController = ui.endlessSniper.AddComponent<EndlessSniperScopeViewController>();
		// The gun sprites follow the rifle order: index 0 is Sniper and index 1 is SVD.
		ui.endlessSniperScopeViewController.guns = new[] { Host.Sprite(ui.endlessSniper, "Sniper", "scope_m24").gameObject, Host.Sprite(ui.endlessSniper, "SVD", "scope_svd").gameObject };
		ui.muzzleFlashSniper = Host.Add<Renderer>("MuzzleFlashSniper", ui.endlessSniper);
		ui.muzzleFlashSVD = Host.Add<Renderer>("MuzzleFlashSVD", ui.endlessSniper);
		// The reload view's background and reload sprite are children of its own object, and both
		// start inactive.
		ui.endlessSniperReloadViewController = Host.Add<EndlessSniperReloadViewController>("ReloadView", hud);
		ui.endlessSniperReloadViewController.bg = Host.Sprite(ui.endlessSniperReloadViewController.gameObject, "ReloadBg", "reloadBg").gameObject;
		ui.endlessSniperReloadViewController.g = Host.Sprite(ui.endlessSniperReloadViewController.gameObject, "ReloadSprite", "reload0").gameObject;
		ui.endlessSniperReloadViewController.bg.SetActive(false);
		ui.endlessSniperReloadViewController.g.SetActive(false);

		// Feedback: hurt flash and direction, head shot, dog bite, blood splashes.
		ui.hurtFadeController = hud.AddComponent<HurtFadeController>();
		// Hidden sprites use their object name as sprite name and start at alpha 0. For example,
		// HurtSprite shows in Host.Show as "sprite HurtSprite: HurtSprite (alpha 0)".
		ui.hurtFadeController.hurtSprite = Hidden(hud, "HurtSprite");
		ui.hurtDirectorController = Host.Add<HurtDirectorController>("HurtDirector", hud);
		ui.hurtDirectorController.directorSprite = Hidden(ui.hurtDirectorController.gameObject, "HurtDirectorSprite");
		ui.headShotUIController = Host.Add<HeadShotUIController>("HeadShot", hud);
		ui.headShotUIController.headShotSprite = Hidden(ui.headShotUIController.gameObject, "HeadShotSprite");
		ui.headShotUIController.goldLabel = Host.Label(ui.headShotUIController.gameObject, "HeadShotGold");
		ui.dogBitController = Host.Add<DogBitController>("DogBit", hud);
		ui.dogBitController.bitSprite = Hidden(ui.dogBitController.gameObject, "DogBitSprite");
		hud.AddComponent<SplashBloodController>();
		// Three splash sprites, Blood1 to Blood3, each get a SplashBlood with speed 0.5.
		for (int i = 1; i <= 3; i++) Hidden(hud, "Blood" + i).gameObject.AddComponent<SplashBlood>().speed = 0.5f;

		// Prefabs the HUD instantiates.
		ui.flyingDamage = EngineHost.Prefab("FlyingDamage", p => p.AddComponent<FlyingDamageViewController>().label = Host.Label(p, "DamageLabel"));
		// This builder and the flying-damage one above each add a controller and assign it, in the
		// same expression, a label made under the prefab object p.
		ui.warningObject = EngineHost.Prefab("WarningWord", p => p.AddComponent<MissionWarningWord>().label = Host.Label(p, "WarningLabel"));
		ui.flyGoldOriginal = EngineHost.Prefab("FlyingGold", p => {
			FlyingGoldController f = p.AddComponent<FlyingGoldController>();
			f.label = Host.Label(p, "FlyingGoldLabel"); f.sprite = Host.Sprite(p, "FlyingGoldSprite", "cash");
		});
		// The best-wave popup's builder makes a second prefab, BestWaveItem, while it runs. That
		// inner prefab becomes the template the view copies into its UIGridMid.
		ui.bestWave = EngineHost.Prefab("BestWave", p => {
			EndlessSniperBestWaveViewController v = p.AddComponent<EndlessSniperBestWaveViewController>();
			v.titleLabel = Host.Label(p, "BestWaveTitle");
			v.itemParent = Host.Add<UIGridMid>("BestWaveItems", p).transform;
			v.originalItem = EngineHost.Prefab("BestWaveItem", q => {
				LevelupItemController item = q.AddComponent<LevelupItemController>();
				item.itemSprite = Host.Sprite(q, "ItemSprite");
				item.itemSprite.gameObject.AddComponent<ScaleToFitBound>();
				item.numLabel = Host.Label(q, "ItemNum");
			});
			// The close button sends OnClose to the popup object itself, not to the HUD.
			Btn(p, "BestWaveCloseBtn", p, "OnClose");
		});
		// The HUD holds the pause panel prefab's transform. The story mission scenes set up their
		// pause UI the same way.
		ui.pauseUI = PausePanel().transform;
	}

	// The settings panel that a pause opens (endless round and story mission): sensitivity, music, sound and left-hand aim, continue and exit.
	public static GameObject PausePanel()
	{
		// Every slider, switcher and button in the panel reports to the panel object p, where
		// SnipUIPauseManager sits.
		return EngineHost.Prefab("PauseUI", p => {
			SnipUIPauseManager m = p.AddComponent<SnipUIPauseManager>();
			m.sensitivitySlider = Host.Slider(p, "SensitivitySlider");
			m.sensitivitySlider.eventReceiver = p; m.sensitivitySlider.functionName = "OnUpdateSensitivity";
			m.musicSwitcher = Switcher(p, "MusicSwitch", "OnUpdateMusicState");
			m.soundSwitcher = Switcher(p, "SoundSwitch", "OnUpdateSoundState");
			m.leftAimSwitcher = Switcher(p, "LeftAimSwitch", "OnUpdateLeftHandAimState");
			// Continue sends OnClose and Exit sends OnExit, both to the panel itself.
			Btn(p, "ContinueBtn", p, "OnClose");
			Btn(p, "ExitBtn", p, "OnExit");
		});
	}

	/// <summary>
	/// The given name serves as both object name and sprite name, and alpha 0 makes Host.Show mark
	/// the sprite as faded.
	/// </summary>
	static UISprite Hidden(GameObject parent, string name)
	{
		UISprite s = Host.Sprite(parent, name, name);
		s.alpha = 0;
		return s;
	}

	/// <summary>
	/// The switcher gets a collider so it can be touched, and it sends eventFuncName to panel. Its
	/// child sprites take their names from the switcher's name: "MusicSwitch" gives
	/// MusicSwitchBlock, MusicSwitchOn and MusicSwitchOff.
	/// </summary>
	static SnipUISwitcher Switcher(GameObject panel, string name, string fn)
	{
		SnipUISwitcher s = Host.Add<SnipUISwitcher>(name, panel);
		s.gameObject.AddComponent<BoxCollider>();
		s.eventListener = panel; s.eventFuncName = fn;
		// The block sprite's transform is what gets stored, not the sprite itself.
		s.block = Host.Sprite(s.gameObject, name + "Block", "switchBlock").transform;
		s.switcherBg = s.gameObject.AddComponent<UISwitcherBg>();
		s.switcherBg.onBg = Host.Sprite(s.gameObject, name + "On", "switchOn");
		s.switcherBg.offBg = Host.Sprite(s.gameObject, name + "Off", "switchOff");
		return s;
	}
}
