// The endlessSniperScore scene: the summary after an endless round (rows, experience bar, resource slots, level-up popup).
using UnityEngine;

public static class EndlessSniperScoreScene
{
	[Scene("endlessSniperScore")]
	static void Build()
	{
		// The root is made at the world origin, and its layer is set to NGUI before ScorePanel and
		// the popup are created under it, so they copy that layer.
		UIRoot root = Host.Add<UIRoot>("UI Root");
		root.gameObject.layer = LayerMask.NameToLayer("NGUI");
		EndlessScoreViewController v = Host.Add<EndlessScoreViewController>("ScorePanel", root.gameObject);
		GameObject p = v.gameObject;
		v.root = root;
		v.waveLabel = Host.Label(p, "WaveLabel");
		// Each call does three things inside one expression: Row makes the row, the view field
		// takes the row, and Count makes the label inside it. The rows sit at y 200, 120 and 40,
		// with the XP row at -40, each 80 below the one before.
		v.missionTime = Count(v.missionTimeGameObject = Row(p, "TimeRow", 200), "TimeLabel");
		v.kills = Count(v.killsGameObject = Row(p, "KillsRow", 120), "KillsLabel");
		v.headshots = Count(v.headshotsGameObject = Row(p, "HeadshotsRow", 40), "HeadshotsLabel");
		// The XP row holds a bar starting at 0 with a SlideBarValueAnimation, plus the level
		// label.
		GameObject xp = v.xpGameObject = Row(p, "XpRow", -40);
		v.xpBar = Host.Slider(xp, "XpBar", 0f);
		v.xpBar.gameObject.AddComponent<SlideBarValueAnimation>();
		v.levelSprite = Host.Label(xp, "LevelLabel");
		v.dividerObject = Host.Sprite(p, "Divider", "divider").gameObject;
		v.dividerObject.SetActive(false);
		v.downObject = Host.Obj("Down", p);
		// The slot grid, glove sign and touch-to-continue sprite all live under "Down", placed 160
		// below the panel's origin.
		v.downObject.transform.localPosition = new Vector3(0, -160, 0);
		v.slotGrid = Host.Add<UIGrid>("SlotGrid", v.downObject);
		// Slot names follow the given word: "Gold" gives GoldSlot with the counting label
		// GoldLabel.
		v.goldSlot = Slot(v.slotGrid.gameObject, "Gold");
		v.cashSlot = Slot(v.slotGrid.gameObject, "Cash");
		v.itemSlot = Slot(v.slotGrid.gameObject, "Item");
		v.gloveSignObject = Host.Sprite(v.downObject, "GloveSign").gameObject;
		v.gloveSignObject.SetActive(false);
		v.touchToContinueSprite = Host.Sprite(v.downObject, "TouchToContinue", "touch_continue").gameObject;
		v.touchToContinueSprite.SetActive(false);
		// The level-up popup gets a collider so it can be touched.
		LevelupController up = Host.Add<LevelupController>("LevelupPopup", root.gameObject);
		up.gameObject.AddComponent<BoxCollider>();
		up.levelLabel = Host.Label(up.gameObject, "LevelupLevel");
		up.itemParent = Host.Add<UIGridMid>("AwardGrid", up.gameObject).transform;
		// AwardItem is the template for award entries. It is deactivated once its icon and count
		// label exist, and is then kept as originalItem.
		LevelupItemController item = Host.Add<LevelupItemController>("AwardItem", up.gameObject);
		item.itemSprite = Host.Sprite(item.gameObject, "AwardIcon");
		item.itemSprite.gameObject.AddComponent<ScaleToFitBound>();
		item.numLabel = Host.Label(item.gameObject, "AwardNum");
		item.gameObject.SetActive(false);
		up.originalItem = item.gameObject;
		// The popup itself starts inactive, and the view holds it as its level-up notification.
		up.gameObject.SetActive(false);
		v.levelUpNotificationObject = up.gameObject;
	}

	/// <summary>
	/// The row is placed only on y and stays at the parent's origin on x and z.
	/// </summary>
	static GameObject Row(GameObject parent, string name, float y)
	{
		GameObject row = Host.Obj(name, parent);
		row.transform.localPosition = new Vector3(0, y, 0);
		return row;
	}

	/// <summary>
	/// Each count label starts at "0" and carries a WordCountAnimation on its own object.
	/// </summary>
	static UILabel Count(GameObject parent, string name)
	{
		UILabel l = Host.Label(parent, name, "0");
		l.gameObject.AddComponent<WordCountAnimation>();
		return l;
	}

	/// <summary>
	/// The slot's label is a counting label made under the slot itself.
	/// </summary>
	static ScoreSlotItem Slot(GameObject grid, string name)
	{
		ScoreSlotItem s = Host.Add<ScoreSlotItem>(name + "Slot", grid);
		s.label = Count(s.gameObject, name + "Label");
		return s;
	}
}
