// Part of the GamePanel scene: the endless-mode menu and special offer (prefabs GameEntry opens), loading cover, back key, spinner, UI matrix, frame counter.
using UnityEngine;

public static class GamePanelMenus
{
	public static void Build(Host host)
	{
		// Both lookups depend on GamePanelTop.Build having made "UI Root" and "PanelLogic"
		// already. GamePanelScene.Build calls it first.
		GameObject root = GameObject.Find("UI Root");
		GameEntry entry = GameObject.Find("PanelLogic").GetComponent<GameEntry>();
		// The EndlessMenu method below is passed as the prefab builder.
		entry.endlessSniperMenu = EngineHost.Prefab("EndlessSniperMenu", EndlessMenu);
		// The offer popup's buy and close buttons message the popup object itself.
		entry.specialOffPopup = EngineHost.Prefab("SpecialOffPopup", p =>
		{
			SpecialOffPopupController c = p.AddComponent<SpecialOffPopupController>();
			c.sprite = Host.Sprite(p, "OfferImage");
			Host.Button(p, "OfferBuyBtn", p, "OnBuy");
			Host.Button(p, "OfferCloseBtn", p, "OnClose");
		});
		// The entry buttons sit on the root and send their messages to PanelLogic's GameEntry.
		Host.Button(root, "EndlessBtn", entry.gameObject, "OnEndlessSniper");
		// The special-offer button also carries a SpecialOffController, which is linked back to
		// GameEntry and to a time label under the button.
		GameObject off = Host.Button(root, "SpecialOff", entry.gameObject, "OnSpecialOff");
		SpecialOffController soc = off.AddComponent<SpecialOffController>();
		soc.gameEntry = entry;
		soc.content = Host.Label(off, "SpecialOffTime");

		// The loading cover holds two UITextures, CoverBg and CoverLogo. Host.Show lists them with
		// their alpha while they are enabled.
		GameObject cover = Host.Obj("LoadingCover", root);
		GamePanelLoadingController fade = cover.AddComponent<GamePanelLoadingController>();
		// GamePanelLoadingController gets the texture components in the order background, then
		// logo.
		fade.ts = new[] { Host.Add<UITexture>("CoverBg", cover), Host.Add<UITexture>("CoverLogo", cover) };
		// GamePanelUILoading gets the GameObjects of those same two textures, in the same order.
		cover.AddComponent<GamePanelUILoading>().gs = new[] { fade.ts[0].gameObject, fade.ts[1].gameObject };

		// KeyEvent carries the back-key handler under the root.
		Host.Obj("KeyEvent", root).AddComponent<GameScenKeyEvent>();
		SpinnerBtnRotation spin = Host.Add<SpinnerBtnRotation>("SpinnerBtn", root);
		// Both speeds are negative, with maxSpeed -600 and acceleratedSpeed -30, and isUp starts
		// true.
		spin.maxSpeed = -600; spin.acceleratedSpeed = -30; spin.isUp = true;
		FixUIMatrix bar = Host.Sprite(root, "BottomBar", "bottomBar").gameObject.AddComponent<FixUIMatrix>();
		bar.type = FixUIMatrix.TYPE.Both; bar.WWidthRate = 0.5f; bar.WDelta = -20; bar.XWidthRate = -0.25f; bar.XDelta = 10;
		Host.Obj("FrameCounter", root).AddComponent<FrameCounter>();
	}

	/// <summary>
	/// Every button in the menu prefab sends its message to the prefab object p itself.
	/// </summary>
	static void EndlessMenu(GameObject p)
	{
		EndlessSniperMissionViewController m = p.AddComponent<EndlessSniperMissionViewController>();
		m.sniperBg = Host.Sprite(p, "SniperBg", "endlessSelected");
		m.svdBg = Host.Sprite(p, "SVDBg", "endlessSelected");
		// The pick and info buttons carry their own sprites. The two pick sprites are named Sniper
		// and SVD, and both backgrounds use the "endlessSelected" sprite.
		m.sniperSprite = Host.Button(p, "PickSniper", p, "OnSelectSniper").AddComponent<UISprite>();
		m.sniperSprite.spriteName = "Sniper";
		m.svdSprite = Host.Button(p, "PickSVD", p, "OnSelectSVD").AddComponent<UISprite>();
		m.svdSprite.spriteName = "SVD";
		m.leftWeaponInfoSprite = Host.Button(p, "SniperInfo", p, "OnLeftWeaponInfo").AddComponent<UISprite>();
		m.rightWeaponInfoSprite = Host.Button(p, "SVDInfo", p, "OnRightWeaponInfo").AddComponent<UISprite>();
		m.ws1 = Stars(p, "SniperStar");
		m.ws2 = Stars(p, "SVDStar");
		m.maxEndlessSniperWaveLabel = Host.Label(p, "MaxWave");
		// The unlock label starts with the text "Endless mode opens at level 3".
		m.unlockLabel = Host.Label(p, "UnlockLabel", "Endless mode opens at level 3");
		m.helper = Host.Obj("Helper", p);
		Host.Label(m.helper, "HelperText", "Choose a rifle first");
		// The helper is built with its text and then deactivated.
		m.helper.SetActive(false);
		// Three reward rows, Reward1 to Reward3, each hold wave, cash, gold and exp labels named
		// after the row, such as Reward2Cash.
		m.rewards = new EndlessSniperMissionWaveRewardViewController[3];
		for (int i = 0; i < 3; i++)
		{
			string n = "Reward" + (i + 1);
			EndlessSniperMissionWaveRewardViewController r = m.rewards[i] = Host.Add<EndlessSniperMissionWaveRewardViewController>(n, p);
			r.waveLabel = Host.Label(r.gameObject, n + "Wave");
			r.cashLabel = Host.Label(r.gameObject, n + "Cash");
			r.goldLabel = Host.Label(r.gameObject, n + "Gold");
			r.expLabel = Host.Label(r.gameObject, n + "Exp");
		}
		m.startBtn = Host.Button(p, "EndlessStartBtn", p, "OnStart");
		Host.Button(p, "EndlessCloseBtn", p, "OnClose");
	}

	/// <summary>
	/// Makes a holder named with an added "s" that carries three star sprites.
	/// </summary>
	static UIWeaponStarController Stars(GameObject p, string name)
	{
		UIWeaponStarController s = Host.Add<UIWeaponStarController>(name + "s", p);
		s.stars = new UISprite[3];
		// Star sprites are numbered from 1, so "SniperStar" gives SniperStar1 to SniperStar3 under
		// SniperStars.
		for (int i = 0; i < 3; i++) s.stars[i] = Host.Sprite(s.gameObject, name + (i + 1));
		return s;
	}
}
