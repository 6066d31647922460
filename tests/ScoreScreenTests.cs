// The endless score screen (endlessSniperScore): a run's reward shown and saved, the level-up award and the close rule.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test saves a player at a given experience, hands a MissionReward to the score scene through
/// LevelController.transmitObject and loads that scene with a cleared stack.
/// </summary>
public class ScoreScreenTests
{
	static Host Start(int experience, MissionReward m)
	{
		Host host = new Host(Path.GetTempFileName(), 1, new StringWriter());
		GameSetting.GetInstance().refreshGameSetting();
		GameSetting.GetInstance().playerConfiguration.experience = experience;
		GameSetting.GetInstance().save();
		// transmitObject is set before the load so that the scene finds the reward when it starts.
		LevelController.GetInstance().transmitObject = m;
		LevelController.GetInstance().loadLevelWithClearStack("endlessSniperScore");
		host.Frame();
		return host;
	}

	/// <summary>
	/// Rereads the stored configuration, so the asserts check what the scene saved.
	/// </summary>
	static PlayerConfiguration Saved()
	{
		GameSetting.GetInstance().refreshGameSetting();
		return GameSetting.GetInstance().playerConfiguration;
	}

	static Vector3 At(string name) { return GameObject.Find(name).transform.localPosition; }

	[Fact]
	public void RunRewardIsCountedUpSavedAndATapLeavesForGamePanel()
	{
		MissionReward m = new MissionReward { time = 75, kills = 31, headshots = 12, exp = 50, wave = 7, headshotCash = 40,
			resource = new Resource(0, 120), endlessResource = new Resource(0, 300) };
		Host host = Start(0, m);
		GameSetting.GetInstance().playerConfiguration.glove.itemId = "400002";
		// The rows start off screen to the left and slide in.
		Assert.True(At("TimeRow").x < -400 && At("XpRow").x < -400);
		host.Run(1f);
		string mid = host.Show();
		Assert.DoesNotContain("TimeLabel: 75", mid);
		// After one second the cash has counted up to 300, while the time has not yet reached 75.
		Assert.Contains("CashLabel: 300", mid);
		host.Run(2.5f);
		string s = host.Show();
		// The shown cash of 460 is 300 + 120 + 40 headshot cash, but the saved cash rises only by
		// the endless 300 (1000 to 1300). Gold is 0 in both rewards, so its row stays hidden.
		foreach (string line in new[] { "WaveLabel: 波次 7 完成", "TimeLabel: 75", "KillsLabel: 31", "HeadshotsLabel: 12",
			"CashLabel: 460", "LevelLabel: Lv.1", "slider XpBar: 0.5", "sprite TouchToContinue", "sprite GloveSign: glove50" })
			Assert.Contains(line, s);
		Assert.DoesNotContain("GoldLabel", s);
		Assert.DoesNotContain("LevelupLevel", s);
		Assert.Equal(new Vector3(0, 200, 0), At("TimeRow"));
		Assert.Equal(new Vector3(0, -40, 0), At("XpRow"));
		PlayerConfiguration p = Saved();
		// The stored experience is 0 + 50, and the best wave is 7.
		Assert.Equal(50, p.experience);
		Assert.Equal(7, p.maxEndlessSniperWave);
		Assert.Equal(180, p.resource.gold);
		Assert.Equal(1300, p.resource.cash);
		host.Command("key Mouse0");
		host.Frames(2);
		Assert.Equal("GamePanel", Application.loadedLevelName);
	}

	[Fact]
	public void LevelupShowsAndGrantsTheOldLevelsAwardOnceAndHoldsTheCloseUntilItIsDismissed()
	{
		MissionReward m = new MissionReward { time = 40, kills = 9, headshots = 2, exp = 550, wave = 3,
			resource = new Resource(0, 0), endlessResource = new Resource(0, 200) };
		// 100 + 550 = 650 experience raises the player to level 4.
		Host host = Start(100, m);
		Assert.Equal(2, GameSetting.GetInstance().getPackItemNum("200001"));
		host.Run(2f);
		// A tap two seconds in does not leave the scene.
		host.Command("key Mouse0");
		Assert.Equal("endlessSniperScore", Application.loadedLevelName);
		host.Run(1.5f);
		string s = host.Show();
		LevelupAwardConfiguration.LevelupAward a = GameSetting.GetInstance().levelupAwardConfiguration.levelupAwards[1];
		Assert.Equal("200001", a.itemId);
		foreach (string line in new[] { "LevelupLevel: Lv.4", "LevelLabel: Lv.4", "slider XpBar: 0.125", "AwardIcon: " + a.item.altasName,
			"AwardNum: x" + a.itemNum, "AwardIcon: cash5", "AwardNum: x" + a.cash, "AwardIcon: gold5", "AwardNum: x" + a.gold })
			Assert.Contains(line, s);
		Assert.DoesNotContain("GloveSign", s);
		// The close is held while the popup is open; only a click on the popup dismisses it.
		host.Command("key Mouse0");
		host.Frames(2);
		Assert.Equal("endlessSniperScore", Application.loadedLevelName);
		host.Command("click LevelupPopup");
		Assert.Null(GameObject.Find("LevelupPopup"));
		host.Run(1f);
		PlayerConfiguration p = Saved();
		Assert.Equal(650, p.experience);
		// The award is added once: its cash on top of the run's 200, and its items on top of the
		// starting 2.
		Assert.Equal(180 + a.gold, p.resource.gold);
		Assert.Equal(1000 + 200 + a.cash, p.resource.cash);
		Assert.Equal(2 + a.itemNum, GameSetting.GetInstance().getPackItemNum("200001"));
		host.Command("key Mouse0");
		host.Frames(2);
		Assert.Equal("GamePanel", Application.loadedLevelName);
	}
}
