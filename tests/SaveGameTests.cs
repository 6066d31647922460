// The saved game: GameSetting's save read back by a new start, its saved form, checkpoints and migrations.
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Each Start builds a new Host on the prefs path, standing for a fresh launch, and reloads the
/// GameSetting singleton from that file.
/// </summary>
public class SaveGameTests
{
	/// <summary>
	/// Shared within a test, so that later starts reopen the file made by the first one.
	/// </summary>
	static string prefs;

	// A start of the game (a new process) on prefs; a fresh file when null.
	static GameSetting Start(string file = null)
	{
		prefs = file ?? Path.GetTempFileName();
		new Host(prefs, 1, new StringWriter());
		GameSetting.GetInstance().refreshGameSetting();
		return GameSetting.GetInstance();
	}

	/// <summary>
	/// Saving before the start is what carries in-memory edits into the reread.
	/// </summary>
	static GameSetting Restart(GameSetting gs) { gs.save(); return Start(prefs); }

	/// <summary>
	/// Reads the raw stored JSON of the player configuration.
	/// </summary>
	static JsonData Stored() { return JsonMapper.ToObject(PlayerPrefs.GetString("PlayerConfigurationKey")); }

	[Fact]
	public void GiftsAndAPurchaseReachTheTopBarAndAreReadBackByTheNextStart()
	{
		Start();
		Host host = new Host(prefs, 1, new StringWriter());
		host.Load("GamePanel");
		host.Frame();
		Assert.Contains("label TopGold: 180\n", host.Show());
		// The gift named gem adds 50 to gold (180 to 230), and the one named gold adds 100 to cash
		// (1000 to 1100).
		host.Command("send SomeCallBacks AddGiftGem 50");
		host.Command("send SomeCallBacks AddGiftGold 100");
		Assert.Contains("label TopGold: 230\nlabel TopCash: 1100\n", host.Show());
		// This purchase adds 40 gold and 20000 cash, marks the player as paying and leaves six
		// normal grenades in the pack.
		host.Command("send SomeCallBacks PaySuccess sc_zas_3");
		Assert.Contains("label TopGold: 270\nlabel TopCash: 21100\n", host.Show());

		GameSetting gs = Start(prefs);
		Assert.Equal(new Resource(270, 21100), gs.playerConfiguration.resource);
		Assert.True(gs.playerConfiguration.isRMBPlayer);
		Assert.Equal(6, gs.getPackItemNum(gs.weaponConfiguration.normalGrenade.id));
		host = new Host(prefs, 1, new StringWriter());
		host.Load("GamePanel");
		host.Frame();
		Assert.Contains("label TopGold: 270\nlabel TopCash: 21100\n", host.Show());
	}

	[Fact]
	public void GoldAndCashAreStoredAsValueTimesFourMinusOne()
	{
		GameSetting gs = Start();
		// The stored form is value * 4 - 1: 180 becomes 719, 7 becomes 27 and 0 becomes -1.
		// Reading back undoes this.
		Assert.Equal(719, (int)Stored()["gold"]);
		Assert.Equal(new Resource(180, 1000), gs.playerConfiguration.resource);
		gs.playerConfiguration.resource = new Resource(7, 0);
		gs = Restart(gs);
		Assert.Equal(27, (int)Stored()["gold"]);
		Assert.Equal(-1, (int)Stored()["cash"]);
		Assert.Equal(new Resource(7, 0), gs.playerConfiguration.resource);
	}

	[Fact]
	public void EquippedItemsAndGearAreReadBack()
	{
		GameSetting gs = Start();
		WeaponConfiguration wc = gs.weaponConfiguration;
		gs.equipItem(wc.headLargen, 2);
		gs.equipGrenade(wc.highGrenade);
		gs.equipCharacter(wc.gloves[1]);
		// This second glove does not replace the first: after the restart the glove is still
		// 400002. The vest, however, is applied.
		gs.tryEquipCharacter(wc.gloves[2]);
		gs.tryEquipCharacter(wc.bulletProofs[0]);
		gs = Start(prefs);
		PlayerConfiguration p = gs.playerConfiguration;
		// headLargen went into slot 2, slot 0 keeps the starting Medkit and slot 1 stays empty.
		Assert.Equal(new[] { "200001", "", "200003" }, System.Array.ConvertAll(p.itemSlots, s => s.itemId));
		Assert.Equal(new[] { "100002", "400002", "300001" }, new[] { p.grenade.itemId, p.glove.itemId, p.bulletProof.itemId });
	}

	[Fact]
	public void ACorruptSavedPackGivesTheBundledOne()
	{
		Start();
		// A truncated JSON pack is replaced on the next start by the bundled pack, whose first
		// entry is 20001.
		PlayerPrefs.SetString("UserPackKey", "{\"pack\":[{\"id\":");
		Assert.Equal("20001", Start(prefs).userPack.pack[0].id);
	}

	[Theory]
	[InlineData(5, 49, 180, 1000, "20001,100001,200001")]
	[InlineData(20, 15, 180, 400, "20001")]
	[InlineData(30, 28, 180, 3464, "20001,100001,200004")]
	[InlineData(15, 15, 7, 7, "20001,100001,200001")]
	public void UnfinishedTutorialsGoBackToTheirCheckpoint(int saved, int state, int gold, int cash, string pack)
	{
		GameSetting gs = Start();
		gs.playerConfiguration.tutorialsState = saved;
		// The resource, the left weapon and the first two missions are changed so that a reset can
		// be seen.
		gs.playerConfiguration.resource = new Resource(7, 7);
		gs.playerConfiguration.leftWeapon.itemId = "20003";
		gs.playerConfiguration.missionPrecess[0] = gs.playerConfiguration.missionPrecess[1] = true;
		gs = Restart(gs);
		PlayerConfiguration p = gs.playerConfiguration;
		Assert.Equal(state, p.tutorialsState);
		Assert.Equal(new Resource(gold, cash), p.resource);
		Assert.Equal(pack, string.Join(",", System.Array.ConvertAll(gs.userPack.pack, i => i.id)));
		// Only saved state 15 is kept as it was: there the edits survive, with 7 gold, 7 cash and
		// the MP5 as main weapon. Every other saved state falls back to its checkpoint's resource,
		// its pack and the Sniper. The first mission counts as done only at checkpoint 28.
		Assert.Equal(saved == state ? "MP5" : "Sniper", gs.mainWeapon.name);
		Assert.Equal(new[] { state == 28 || saved == state, saved == state }, new[] { p.missionPrecess[0], p.missionPrecess[1] });
		// A further start finds the checkpoint already stored, so the step happens once.
		Assert.Equal(state, Start(prefs).playerConfiguration.tutorialsState);
	}

	[Theory]
	[InlineData(4, "TFTTTTT", true)]
	[InlineData(7, "TFFFFFF", true)]
	[InlineData(11, "TFFFFFF", false)]
	public void OldSavesAreMigratedOnce(int version, string missions, bool cleared)
	{
		GameSetting gs = Start();
		PlayerConfiguration p = gs.playerConfiguration;
		p.versionCode = version;
		p.completeMissionsCount = 2;
		p.missionPrecess[0] = true;
		p.missionInfoList = new[] { new PlayerConfiguration.MissionInfo { index = 3 } };
		p.dailyTaskRecords[0] = 4;
		// Versions 4 and 7 are migrated, version 11 is left alone, and every case ends at version
		// 11.
		gs = Restart(gs);
		p = gs.playerConfiguration;
		Assert.Equal(missions, string.Concat(System.Array.ConvertAll(p.missionPrecess, b => b ? "T" : "F")));
		Assert.Equal(cleared, p.missionInfoList == null);
		Assert.Equal(cleared ? 0 : 4, p.dailyTaskRecords[0]);
		Assert.Equal(11, p.versionCode);
	}

	[Fact]
	public void AWeaponsLevelAndAmmoSurviveARestart()
	{
		GameSetting gs = Start();
		gs.playerConfiguration.resource = new Resource(0, 5000);
		UserWeapon sniper = gs.weaponWithName("Sniper"), saw = gs.weaponWithName("electricSaw");
		Assert.True(sniper.buy());
		// From 5000 cash, the upgrade (800), the Sniper's ammo (100) and the saw's (200) leave
		// 3900. The Sniper then holds 40 rounds and spends 3, so 37 come back. The saw's purchase
		// gives 10 oil.
		Assert.True(gs.buyAmmo(sniper));
		sniper.restAmmo -= 3;
		Assert.True(gs.buyAmmo(saw));
		gs = Start(prefs);
		sniper = gs.weaponWithName("Sniper");
		Assert.Equal(1, sniper.level);
		Assert.Equal(120, sniper.damage);
		Assert.Equal(37, sniper.restAmmo);
		Assert.Equal(10f, gs.playerConfiguration.oil);
		Assert.Equal(new Resource(0, 5000 - 800 - 100 - 200), gs.playerConfiguration.resource);
	}
}
