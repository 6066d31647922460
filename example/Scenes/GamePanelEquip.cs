// Part of the GamePanel scene: the equip screen with its slots, table and cell prefabs, and the weapon manager that opens its pop-ups.
using UnityEngine;

public static class GamePanelEquip
{
	public static void Build(Host host)
	{
		// GamePanelScene.Build runs GamePanelTop.Build first, so the UI Root it made is found
		// here. A bare root is created only when Find returns nothing.
		GameObject root = GameObject.Find("UI Root") ?? Host.Obj("UI Root");
		EquipManagerLogic e = Host.Add<EquipManagerLogic>("Equip", root);
		// This needs the "Top" object with a TopBarLogic, which GamePanelTop.Build makes.
		e.topBarLogic = GameObject.Find("Top").GetComponent<TopBarLogic>();
		e.weaponManagerLogic = WeaponScene.Manager(e.gameObject);
		e.weaponManagerLogic.equipManagerLogic = e;
		// The seven slots keep this order, and the index decides what each slot gets below.
		string[] slots = { "mainWeaponSlot", "secondWeaponSlot", "characterSlot", "grenadeSlot", "itemSlot0", "itemSlot1", "itemSlot2" };
		// There are four icon and count entries, one for each of the last four slots.
		e.slotIcons = new UISprite[4];
		e.slotNums = new EuiqpItemNumController[4];
		for (int i = 0; i < slots.Length; i++)
		{
			GameObject s = Host.Button(e.gameObject, slots[i]);
			s.AddComponent<EquipItemFrame>().manager = e;
			if (i == 0) e.forceSign = Host.Sprite(s, "ForceSign", "forceSign").gameObject;
			// Slots 0 to 2 (main weapon, second weapon, character) get only the frame, and slot 0
			// also gets the force sign.
			if (i < 3) continue;
			// Slots 3 to 6 map to entries i - 3. For example, itemSlot2 has i = 6 and fills entry
			// 3, the last of four.
			e.slotIcons[i - 3] = Host.Sprite(s, slots[i] + "Icon");
			EuiqpItemNumController n = e.slotNums[i - 3] = Host.Add<EuiqpItemNumController>(slots[i] + "Num", s);
			// The count label sits on the same object as its EuiqpItemNumController.
			n.label = n.gameObject.AddComponent<UILabel>();
		}
		// The table grid lives inside a draggable panel.
		GameObject panel = Host.Obj("TablePanel", e.gameObject, typeof(UIDraggablePanel));
		e.grid = Host.Add<UIGrid>("Table", panel);
		// The table bar links to the root's UIRoot and to that draggable panel.
		EquipTableBar bar = Host.Add<EquipTableBar>("TableBar", e.gameObject);
		bar.root = root.GetComponent<UIRoot>();
		bar.panel = panel.GetComponent<UIDraggablePanel>();

		// This builder lays out each weapon cell of the table.
		e.weaponCell = EngineHost.Prefab("WeaponCell", p =>
		{
			EquipTableWeaponCell c = p.AddComponent<EquipTableWeaponCell>();
			c.background = Host.Sprite(p, "CellBg", "cellBg");
			// Each UICalcExpression sits on the sprite it belongs with: the cell background, the
			// title background and the right button.
			c.bg = c.background.gameObject.AddComponent<UICalcExpression>();
			c.leftBg = Host.Sprite(p, "TitleBg");
			c.left = c.leftBg.gameObject.AddComponent<UICalcExpression>();
			c.nameLabel = Host.Label(p, "WeaponName");
			c.desLabel = Host.Label(p, "WeaponDes");
			// The weapon icon is a button that sends OnIntoWeaponView to the cell object itself,
			// and it also carries the sprite.
			c.weaponSprite = Host.Button(p, "WeaponIcon", p, "OnIntoWeaponView").AddComponent<UISprite>();
			c.weaponStarController = WeaponScene.Stars(p, "Weapon");
			c.lockItem = Host.Obj("Lock", p);
			c.lockLabel = Host.Label(c.lockItem, "LockLevel");
			c.glossObject = Host.Sprite(p, "Gloss", "gloss").gameObject;
			// The right and compare buttons also target the cell, with OnEquipOrBuy and
			// OnShowCompare.
			c.rightBtn = Host.Button(p, "RightBtn", p, "OnEquipOrBuy");
			c.rightBtnBg = Host.Sprite(c.rightBtn, "RightBtnBg");
			c.right = c.rightBtn.AddComponent<UICalcExpression>();
			c.compareBtn = Host.Button(p, "CompareBtn", p, "OnShowCompare");
			Host.Sprite(c.compareBtn, "CompareBtnBg", "compare_btn");
		});
		// Item cells send OnBuy and OnEquip to themselves. Only the equip button's object is kept
		// on the cell.
		e.itemCell = EngineHost.Prefab("ItemCell", p =>
		{
			EquipTableItemCell c = p.AddComponent<EquipTableItemCell>();
			c.nameLabel = Host.Label(p, "ItemName");
			c.numLabel = Host.Label(p, "ItemNum");
			c.description = Host.Label(p, "ItemDes");
			c.itemSprite = Host.Sprite(p, "ItemIcon");
			Host.Button(p, "BuyBtn", p, "OnBuy");
			c.equipBtnObject = Host.Button(p, "EquipBtn", p, "OnEquip");
			Host.Sprite(c.equipBtnObject, "EquipBtnBg", "equip_btn");
		});
		// In character cells the gear button sends OnBuyOrEquip to the cell, and it also carries a
		// UIButtonPressState and the button background sprite.
		e.characterCell = EngineHost.Prefab("CharacterCell", p =>
		{
			EquipCharacterCell c = p.AddComponent<EquipCharacterCell>();
			c.characterLabel = Host.Label(p, "GearName");
			c.description = Host.Label(p, "GearDes");
			c.characterSprite = Host.Sprite(p, "GearIcon");
			c.equipedSign = Host.Sprite(p, "Equiped", "equiped");
			GameObject btn = Host.Button(p, "GearBtn", p, "OnBuyOrEquip");
			// Nothing else in the cell builders adds a press-state component.
			btn.AddComponent<UIButtonPressState>();
			c.btnSprite = Host.Sprite(btn, "GearBtnBg");
		});
	}
}
