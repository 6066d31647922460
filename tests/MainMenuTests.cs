// The main menu: the endless-mode menu, the special offer, and the back key on the GamePanel scene.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test builds its own Host on a fresh prefs file through Start, but all of them share the
/// GameSetting singleton and the static Application level state.
/// </summary>
public class MainMenuTests
{
	Host host;

	// A game on a fresh prefs file, with its player at the given experience, saved as the game saves.
	GameSetting Start(int experience)
	{
		host = new Host(Path.GetTempFileName(), 1, new StringWriter());
		GameSetting.GetInstance().refreshGameSetting();
		GameSetting gs = GameSetting.GetInstance();
		// 300 experience opens the endless menu and 299 does not, as the two endless-menu tests
		// check.
		gs.playerConfiguration.experience = experience;
		gs.save();
		return gs;
	}

	string Open()
	{
		// Loads the scene, lets one frame pass so it starts, then opens the endless menu and
		// returns the screen text.
		host.Load("GamePanel");
		host.Frame();
		host.Command("click EndlessBtn");
		return host.Show();
	}

	[Fact]
	public void StartWithARifleChosenLoadsTheEndlessRound()
	{
		Start(300);
		// The target level is registered with an empty loader, so the start button has a level to
		// switch to.
		Application.RegisterLevel("endless_sniper", () => { });
		Open();
		host.Command("click PickSniper");
		Assert.Contains("sprite SniperBg: endlessSelected\n", host.Show());
		host.Command("click EndlessStartBtn");
		host.Frame();
		Assert.Equal("endless_sniper", Application.loadedLevelName);
	}

	[Fact]
	public void OfferCountsDownAndHidesWhenOverOrBoughtToday()
	{
		GameSetting gs = Start(0);
		PlayerConfiguration pc = gs.playerConfiguration;
		// The offer began ten minutes ago. With 60 minutes it has 50 left, and the pattern lets
		// the clock slip to 49:5x between setup and the frame.
		pc.specialOffStartTime = DateTime.Now.AddMinutes(-10).Ticks.ToString();
		pc.specialOffDurationMin = 60;
		host.Load("GamePanel");
		host.Frame();
		Assert.Matches("label SpecialOffTime: 0:(50:00|49:5\\d)\n", host.Show());
		// Cutting the length to 5 minutes puts the offer ten minutes past its end, so the next
		// frame removes it.
		pc.specialOffDurationMin = 5;
		host.Frame();
		Assert.Null(GameObject.Find("SpecialOff"));
		pc.specialOffDurationMin = 60;
		// A purchase made now hides the offer on the next load, even though time is left.
		pc.lastSpecialOffBuyTime = DateTime.Now.Ticks.ToString();
		host.Load("GamePanel");
		host.Frame();
		Assert.Null(GameObject.Find("SpecialOff"));
	}

	[Fact]
	public void OfferPopupPaysOnlyThroughTheBillingMessage()
	{
		GameSetting gs = Start(0);
		// Ten completed missions let checkSpecialOffTime start an offer, and the scene then opens
		// it as a popup.
		gs.playerConfiguration.completeMissionsCount = 10;
		gs.checkSpecialOffTime();
		host.Load("GamePanel");
		host.Frame();
		Assert.Contains("sprite OfferImage: 1\n", host.Show());
		// The buy button alone changes nothing. The reward comes only when OnPaymentSuccess
		// arrives with the product id: gold goes from 180 to 320 (+140) and cash from 1000 to
		// 11000 (+10000), and the popup is gone.
		host.Command("click OfferBuyBtn");
		Assert.Equal(new Resource(180, 1000), gs.playerConfiguration.resource);
		SpecialOffPopupController.GetInstance().OnPaymentSuccess("com.lianyun.gf.off", "");
		host.Frame();
		Assert.Contains("label TopGold: 320\nlabel TopCash: 11000\n", host.Show());
		Assert.Null(GameObject.Find("SpecialOffPopup(Clone)"));
		// The offer button reopens the popup, and its close button removes it.
		host.Command("click SpecialOff");
		host.Command("click OfferCloseBtn");
		Assert.DoesNotContain("OfferImage", host.Show());
	}

	[Fact]
	public void ANewOfferOpensItsPopupOnce()
	{
		Start(0).playerConfiguration.completeMissionsCount = 10;
		// The settings are saved and then reread, as a new start would do, so the scene sees the
		// offer as new.
		GameSetting.GetInstance().save();
		GameSetting.GetInstance().refreshGameSetting();
		host.Load("GamePanel");
		host.Frame();
		Assert.Contains("sprite OfferImage: 1\n", host.Show());
		host.Command("click OfferCloseBtn");
		// After one close, reloading the scene does not show the popup again.
		host.Load("GamePanel");
		host.Frame();
		Assert.DoesNotContain("OfferImage", host.Show());
	}

	[Fact]
	public void EscapeGoesBackALevel()
	{
		Start(0);
		Application.RegisterLevel("Title", () => { });
		Application.LoadLevel("Title");
		// Loading through LevelController, unlike host.Load, makes Title the level that Escape
		// returns to.
		LevelController.GetInstance().loadLevel("GamePanel");
		host.Frame();
		host.Command("key Escape");
		Assert.Equal("Title", Application.loadedLevelName);
		// After host.Load, the same key leaves the player on GamePanel.
		host.Load("GamePanel");
		host.Command("key Escape");
		Assert.Equal("GamePanel", Application.loadedLevelName);
		// Held over several frames, it still goes back one level.
		LevelController.GetInstance().loadLevel("weapon");
		host.Frame();
		LevelController.GetInstance().loadLevel("GamePanel");
		host.Frame();
		Input.Press(KeyCode.Escape);
		// Escape held for three frames steps back only once, to weapon, and not past it.
		host.Frames(3);
		Input.Release(KeyCode.Escape);
		host.Frame();
		Assert.Equal("weapon", Application.loadedLevelName);
	}

	[Fact]
	public void BelowLevelThreeTheMenuIsLocked()
	{
		GameSetting gs = Start(299);
		Application.RegisterLevel("endless_sniper", () => { });
		string screen = Open();
		Assert.Contains("label UnlockLabel: ", screen);
		Assert.DoesNotContain("MaxWave", screen);
		Assert.DoesNotContain("Info:", screen);
		Assert.Null(GameObject.Find("EndlessStartBtn"));
		EndlessSniperMissionViewController menu = UnityEngine.Object.FindObjectOfType(typeof(EndlessSniperMissionViewController)) as EndlessSniperMissionViewController;
		// Calling the controller directly gets round the missing button but is still refused: no
		// rifle is chosen, no level loads and no helper appears.
		menu.OnSelectSniper();
		menu.OnStart();
		host.Frame();
		Assert.Equal(0, gs.playerConfiguration.endlessSniperWeaponIndex);
		Assert.Equal("GamePanel", Application.loadedLevelName);
		Assert.Null(GameObject.Find("HelperText"));
	}

	// Level 3 and up: only owned rifles can be chosen; without a choice the start button shows the helper for a second.
	[Theory]
	[InlineData(true, false, "sprite PickSVD: SVD\nsprite SVDInfo: endlessLock\nsprite SniperStar1: star\nsprite SniperStar2: star\nsprite SniperStar3: star\n", "SniperBg")]
	[InlineData(false, true, "sprite SniperInfo: endlessLock\nsprite SVDInfo: endlessUpgrade\nsprite SVDStar1: star_empty\n", "SVDBg")]
	[InlineData(false, false, "sprite SniperInfo: endlessLock\nsprite SVDInfo: endlessLock\n", null)]
	public void AtLevelThreeOnlyOwnedRiflesAreChosen(bool sniper, bool svd, string info, string chosen)
	{
		GameSetting gs = Start(300);
		// The Sniper's pack entry is kept at level 3 or emptied at level 0. The SVD entry exists
		// only when svd is true.
		gs.GetPackItem("20001").num = sniper ? 1 : 0;
		gs.GetPackItem("20001").level = sniper ? 3 : 0;
		if (svd) gs.addPackItem(new UserPack.PackItem("20002", 1, 0));
		// With a best wave of 7, the reward tiers at waves 10 and 20 are still listed.
		gs.playerConfiguration.maxEndlessSniperWave = 7;
		string screen = Open();
		Assert.Contains(info, screen);
		Assert.Contains("label Reward1Wave: 波次 10\nlabel Reward1Cash: 1000\nlabel Reward1Gold: 2\nlabel Reward1Exp: 10\n", screen);
		Assert.Contains("label Reward3Wave: 波次 20\n", screen);
		Assert.Equal(sniper || svd, GameObject.Find("EndlessStartBtn") != null);
		if (chosen == null) return;
		host.Command("click EndlessStartBtn");
		Assert.Contains("label HelperText", host.Show());
		// The helper text lasts about a second, so after 1.1 seconds it is gone.
		host.Run(1.1f);
		Assert.DoesNotContain("HelperText", host.Show());
		// Picking the locked rifle first and the owned one last leaves only the owned one
		// highlighted.
		host.Command("click PickSVD");
		host.Command("click PickSniper");
		screen = host.Show();
		Assert.Contains("sprite " + chosen, screen);
		Assert.DoesNotContain(chosen == "SniperBg" ? "SVDBg" : "SniperBg", screen);
	}
}
