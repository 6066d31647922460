// The equip shop (GamePanel) and the weapon manager (weapon scene).
using System.IO;
using UnityEngine;
using Xunit;

public class EquipShopTests
{
	/// <summary>
	/// Set by Open; every test calls Open first, so host is never used while still null.
	/// </summary>
	Host host;

	// A fresh game (180 gold, 1000 cash, the Sniper owned and main, a Medkit in item slot 0) with the scene open.
	GameSetting Open(string scene, System.Action<GameSetting> setUp = null)
	{
		host = new Host(Path.GetTempFileName(), 1, new StringWriter());
		GameSetting.GetInstance().refreshGameSetting();
		GameSetting gs = GameSetting.GetInstance();
		// The setup changes only the settings in memory, so they are saved before the scene loads
		// and reads them.
		if (setUp != null) { setUp(gs); gs.save(); }
		host.Load(scene);
		// One frame lets the scene's objects start before the first command is sent.
		host.Frame();
		return gs;
	}

	static bool Active(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Bars are sized through their x scale, so this reads the width a bar is drawn at.
	/// </summary>
	static float Width(string name) { return GameObject.Find(name).transform.localScale.x; }

	[Fact]
	public void GearBoughtFromItsCellIsWornThenAnotherIsEquipped()
	{
		Open("GamePanel");
		host.Command("click characterSlot");
		// The price comes from the 180 starting gold: 180 - 160 = 20 for this vest, and buying it
		// from its cell also wears it.
		host.Command("click bulletProof2/buy_btn_force");
		Assert.Contains("label TopGold: 160\n", host.Show());
		Assert.True(Active("bulletProof2/Equiped"));
		Assert.False(Active("bulletProof2/equip_btn_force"));
		// Buying a second vest keeps the first one worn; only the equip button switches to it.
		host.Command("click bulletProof3/buy_btn_force");
		Assert.False(Active("bulletProof3/Equiped"));
		host.Command("click bulletProof3/equip_btn_force");
		Assert.True(Active("bulletProof3/Equiped"));
		Assert.True(Active("bulletProof2/equip_btn_force"));
		// Rereading the settings shows the change was saved and not only drawn: the second vest
		// costs 50, so 160 - 50 = 110, and the first vest stays in the pack.
		GameSetting.GetInstance().refreshGameSetting();
		GameSetting gs = GameSetting.GetInstance();
		Assert.Equal("300003", gs.playerConfiguration.bulletProof.itemId);
		Assert.Equal(110, gs.playerConfiguration.resource.gold);
		Assert.NotNull(gs.GetPackItem("300002"));
	}

	[Fact]
	public void AnUpgradeIsBoughtThroughTheConfirmDialog()
	{
		Open("weapon");
		// With 1000 cash and an 800 price, confirming leaves 200 cash and raises the Sniper to
		// level 1, drawn as one filled star.
		host.Command("click BuyBtn");
		string s = host.Show();
		Assert.Contains("label ConfirmText: 确定要 升级?\n", s);
		Assert.Contains("label Price: 800\nlabel NextDamage: 0.48\n", s);
		Assert.Contains("sprite ConfirmStar1: star\nsprite ConfirmStar2: star_empty\n", s);
		Assert.Contains("sprite PriceIcon: cash\n", s);
		Assert.Equal(116f, Width("NextAccBg"));
		Assert.Equal(100f, Width("NextAccBar"));
		Assert.Equal(76f, Width("NextDamageBar"));
		host.Command("click BuyConfirmBtn");
		s = host.Show();
		Assert.DoesNotContain("ConfirmText", s);
		Assert.Contains("label TopCash: 200\n", s);
		Assert.Contains("sprite WeaponStar1: star\n", s);
		GameSetting.GetInstance().refreshGameSetting();
		Assert.Equal(1, GameSetting.GetInstance().weaponWithName("Sniper").level);
	}

	[Fact]
	public void BuyingIsRefusedWhenGoldOrCashIsShort()
	{
		// 14 gold is one short of the MP5's price of 15.
		GameSetting gs = Open("GamePanel", g => g.playerConfiguration.resource = new Resource(14, 599));
		host.Command("click MP5/RightBtn");
		Assert.Contains("label Price: 15\n", host.Show());
		// The confirm dialog closes, but nothing is bought and the Sniper stays the main weapon.
		host.Command("click BuyConfirmBtn");
		Assert.False(Active("BuyConfirm(Clone)"));
		Assert.False(gs.weaponWithName("MP5").hasWeapon());
		Assert.Equal("Sniper", gs.mainWeapon.name);
		host.Command("click characterSlot");
		host.Command("click bulletProof2/buy_btn_force");
		Assert.True(Active("bulletProof2/buy_btn_force"));
		Assert.Equal("", gs.playerConfiguration.bulletProof.itemId);
		host.Command("click grenadeSlot");
		host.Command("click highGrenade/BuyBtn");
		Assert.Equal(0, gs.getPackItemNum("100002"));
		Assert.Contains("label TopGold: 14\nlabel TopCash: 599\n", host.Show());
		// The same refusal holds when buying through GameSetting directly, and the resource is
		// left exactly as it was.
		Assert.False(gs.buyItems(gs.weaponConfiguration.normalGrenade, 2));
		Assert.Equal(new Resource(14, 599), gs.playerConfiguration.resource);
	}

	[Fact]
	public void AnItemOrWeaponSitsInOneSlotOnly()
	{
		// The added pack item is the MP5, which is equipped below. Item slot 1 and the right
		// weapon slot are unlocked so that both can take gear.
		GameSetting gs = Open("GamePanel", g => { g.addPackItem(new UserPack.PackItem("20003", 1, 0)); g.playerConfiguration.itemSlots[1].unlockState = 1; g.playerConfiguration.rightWeapon.unlockState = 1; });
		host.Command("click itemSlot1");
		Assert.True(Active("healthRecover/EquipBtn"));
		// Equipping the Medkit into slot 1 moves it out of slot 0, which is emptied, and its count
		// of 2 moves with it.
		host.Command("click healthRecover/EquipBtn");
		Assert.False(Active("healthRecover/EquipBtn"));
		string s = host.Show();
		Assert.Contains("label itemSlot1Num: 2\n", s);
		Assert.Contains("sprite itemSlot1Icon: healthRecover\n", s);
		Assert.DoesNotContain("itemSlot0", s);
		Assert.Equal("", gs.playerConfiguration.itemSlots[0].itemId);
		host.Command("click itemSlot0");
		Assert.True(Active("healthRecover/EquipBtn"));

		host.Command("click secondWeaponSlot");
		// A weapon that is already owned is equipped without the buy dialog.
		host.Command("click MP5/RightBtn");
		Assert.False(Active("BuyConfirm(Clone)"));
		Assert.Equal("MP5", gs.secondWeapon.name);
		// Putting the main weapon into the second slot swaps the two weapons.
		host.Command("click Sniper/RightBtn");
		Assert.Equal("Sniper", gs.secondWeapon.name);
		Assert.Equal("MP5", gs.mainWeapon.name);
	}

	[Fact]
	public void ALockedSlotOpensOncePaidTheEquippedWeaponHidesItsButtonsAndAnEmptySlotHidesCompare()
	{
		GameSetting gs = Open("GamePanel");
		Assert.False(Active("Sniper/RightBtn"));
		Assert.False(Active("Sniper/CompareBtn"));
		Assert.True(Active("SVD/CompareBtn"));
		Assert.Equal("unlock_btn_force", GameObject.Find("SVD/RightBtn/RightBtnBg").GetComponent<UISprite>().spriteName);
		host.Command("click secondWeaponSlot");
		Assert.False(Active("Sniper/RightBtn"));
		// At 1000 cash the first click on the locked slot does nothing. With 3500 cash it opens
		// and charges 3000, leaving 500.
		gs.playerConfiguration.resource.cash = 3500;
		host.Command("click secondWeaponSlot");
		Assert.Equal(1, gs.playerConfiguration.rightWeapon.unlockState);
		Assert.Equal(500, gs.playerConfiguration.resource.cash);
		Assert.True(Active("Sniper/RightBtn"));
		Assert.True(Active("SVD/RightBtn"));
		// The newly opened second slot is empty, so no weapon offers a compare.
		Assert.False(Active("Sniper/CompareBtn") || Active("SVD/CompareBtn"));
	}

	[Fact]
	public void CompareSizesEachBarToItsWeaponsTopLevel()
	{
		Open("GamePanel");
		host.Command("click SVD/CompareBtn");
		// The Sniper is shown on the left under the name M24.
		Assert.Contains("label LeftName: M24\nlabel LeftDamage: 0.4\nlabel RightName: SVD\n", host.Show());
		// In each pair the background comes first, and every bar here is 32 narrower than its
		// background.
		Assert.Equal(new[] { 164f, 132f, 100f, 68f, 140f, 108f, 164f, 132f }, System.Array.ConvertAll(new[] { "LeftAccBg", "LeftAccBar",
			"LeftFireBg", "LeftFireBar", "RightAccBg", "RightAccBar", "RightFireBg", "RightFireBar" }, Width));
	}
}
