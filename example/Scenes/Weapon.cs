// The weapon scene: the weapon manager on one weapon with its pop-ups (shared with the equip screen), back button and turning model.
using UnityEngine;

public static class WeaponScene
{
	[Scene("weapon")]
	static void Build()
	{
		GameObject root = Host.Obj("UI Root", null, typeof(UIRoot));
		root.layer = LayerMask.NameToLayer("NGUI");
		TopBarLogic top = Host.Add<TopBarLogic>("Top", root);
		top.goldLabel = Host.Label(top.gameObject, "TopGold");
		top.cashLabel = Host.Label(top.gameObject, "TopCash");
		// Manager builds the manager object with its buy-confirm and compare pop-ups; the fields
		// set below are the ones only this scene fills in.
		WeaponManagerLogic m = Manager(root);
		GameObject g = m.gameObject;
		m.topBarLogic = top;
		m.nameLabel = Host.Label(g, "WeaponName");
		m.nameLabel.transform.localPosition = new Vector3(-120, 160, 0);
		m.nameLabel.transform.localScale = new Vector3(32, 32, 1);
		m.desLabel = Host.Label(g, "WeaponDes");
		m.weaponSprite = Host.Sprite(g, "WeaponSprite");
		m.star = Stars(g, "Weapon");
		// The BuffUp sprite's WeaponBuffUp gets the weapon's name label, so both work from that
		// one label.
		Host.Sprite(g, "BuffUp", "buff_up").gameObject.AddComponent<WeaponBuffUp>().label = m.nameLabel;
		// Dropping the leading "On" names each button after its message: "OnBuy" makes "BuyBtn"
		// and "OnBuyAmmo" makes "BuyAmmoBtn". Each button is wired to the manager's object with
		// its message.
		foreach (string f in new[] { "OnBuy", "OnBuyAmmo" })
			Host.Button(g, f.Substring(2) + "Btn", g, f).AddComponent<WeaponManagerBtn>();
		m.flyingAmmoObject = EngineHost.Prefab("FlyingAmmo", p => p.AddComponent<WeaponFlyingAmmoController>().label = Host.Label(p, "FlyingAmmo"));
		// The back button sends OnBack to the WeaponDetial object, not to the manager.
		Host.Button(root, "BackBtn", Host.Add<WeaponDetialLogic>("WeaponDetial", root).gameObject, "OnBack");
		Host.Add<GameScenKeyEvent>("KeyEvent", root);
		// The model is made with no parent, so it sits outside the UI root.
		Host.Obj("WeaponModel").AddComponent<WeaponBoltRotationAndFire>();
	}

	// The "WeaponManagerLogic" object with its buy confirmation and comparison prefabs.
	public static WeaponManagerLogic Manager(GameObject parent)
	{
		WeaponManagerLogic m = Host.Add<WeaponManagerLogic>("WeaponManagerLogic", parent);
		m.buyConfirmObject = EngineHost.Prefab("BuyConfirm", p =>
		{
			WeaponBuyConfirmLogic c = p.AddComponent<WeaponBuyConfirmLogic>();
			c.description = Host.Label(p, "ConfirmText");
			c.weaponName = Host.Label(p, "ConfirmName");
			c.weaponSprite = Host.Sprite(p, "ConfirmWeapon");
			c.star = Stars(p, "Confirm");
			c.priceSprite = Host.Sprite(p, "PriceIcon");
			c.priceLabel = Host.Label(p, "Price");
			c.damageLabel = Host.Label(p, "NextDamage");
			// The damage bar is built on its own here; Bars covers only the other four stats.
			c.damageProgressBg = Host.Sprite(p, "NextDamageBg", "barBg");
			c.damageProgress = Host.Sprite(p, "NextDamageBar", "bar");
			// Bars returns pairs in the order accuracy, fire, reload, clip. Each pair is the
			// background at an even index and then its bar at the following odd index.
			UISprite[] b = Bars(p, "Next");
			c.accProgressBg = b[0]; c.accProgress = b[1]; c.fireProgressBg = b[2]; c.fireProgress = b[3];
			c.reloadProgressBg = b[4]; c.reloadProgress = b[5]; c.clipProgressBg = b[6]; c.clipProgress = b[7];
			Host.Button(p, "BuyConfirmBtn", p, "OnConfirm");
			Host.Button(p, "BuyCancelBtn", p, "OnClose");
		});
		m.compareObject = EngineHost.Prefab("Compare", p =>
		{
			EquipWeaponCompareManager c = p.AddComponent<EquipWeaponCompareManager>();
			c.leftWeaponSprite = Host.Sprite(p, "LeftWeapon");
			c.nameLeft = Host.Label(p, "LeftName");
			c.damageL = Host.Label(p, "LeftDamage");
			c.starLeft = Stars(p, "Left");
			UISprite[] l = Bars(p, "Left");
			// The same layout for the left weapon: l[0] is "LeftAccBg", l[1] is "LeftAccBar", and
			// so on up to l[7], "LeftClipBar".
			c.lag = l[0]; c.lap = l[1]; c.lfg = l[2]; c.lfp = l[3]; c.lrg = l[4]; c.lrp = l[5]; c.lcg = l[6]; c.lcp = l[7];
			c.rightWeaponSprite = Host.Sprite(p, "RightWeapon");
			c.nameRight = Host.Label(p, "RightName");
			c.damageR = Host.Label(p, "RightDamage");
			c.starRight = Stars(p, "Right");
			UISprite[] r = Bars(p, "Right");
			c.rag = r[0]; c.rap = r[1]; c.rfg = r[2]; c.rfp = r[3]; c.rrg = r[4]; c.rrp = r[5]; c.rcg = r[6]; c.rcp = r[7];
			Host.Button(p, "CompareCloseBtn", p, "OnClose");
		});
		return m;
	}

	// Background and bar of accuracy, fire rate, reload and clip, in that order.
	static UISprite[] Bars(GameObject p, string side)
	{
		string[] n = { "Acc", "Fire", "Reload", "Clip" };
		UISprite[] s = new UISprite[8];
		// i / 2 picks the stat and i % 2 picks background or bar. For example, i = 5 gives n[2]
		// "Reload" and, being odd, "Bar", so the name is side + "ReloadBar" with sprite "bar".
		for (int i = 0; i < 8; i++) s[i] = Host.Sprite(p, side + n[i / 2] + (i % 2 == 0 ? "Bg" : "Bar"), i % 2 == 0 ? "barBg" : "bar");
		return s;
	}

	public static UIWeaponStarController Stars(GameObject p, string side)
	{
		UIWeaponStarController s = Host.Add<UIWeaponStarController>(side + "Stars", p);
		s.stars = new UISprite[3];
		// With side "Left" the stars are named "LeftStar1" to "LeftStar3", under "LeftStars".
		for (int i = 0; i < 3; i++) s.stars[i] = Host.Sprite(s.gameObject, side + "Star" + (i + 1));
		return s;
	}
}
