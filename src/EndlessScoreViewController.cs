/*
 * Shows the results of a wave run. It reads a MissionReward passed through LevelController, adds
 * its resources and experience to the player configuration, saves, and then animates the results
 * onto the screen. Start runs startInit first. startInit records each panel's final position,
 * moves the panels off to the left and sets the counter targets. Start then launches staggered
 * coroutines, each of which slides one panel back and starts its counter. downAnimation runs last:
 * it shows the resource totals and then either opens the level-up award popup or allows closing,
 * and canClose gates the tap handled in Update.
 */
using UnityEngine;
using System.Collections;

public class EndlessScoreViewController : MonoBehaviour {
	public UILabel missionTime;
	public UILabel kills;
	public UILabel headshots;
	public UISlider xpBar;
	public GameObject missionTimeGameObject;
	public GameObject killsGameObject;
	public GameObject headshotsGameObject;
	public GameObject xpGameObject;
	public GameObject touchToContinueSprite;

	public int testExp = 200;
	public int testMissionTime = 100;
	public int testKills = 20;
	public int testHeadshots = 10;
	public float testOriginalXpRate = 0.3f;
	public float testAddedXpRate = 0.3f;
	public UIRoot root;
	public GameObject downObject;
	public GameObject dividerObject;
	public UILabel levelSprite;
	public bool canClose;
	public UILabel waveLabel;

	public ScoreSlotItem goldSlot;
	public ScoreSlotItem cashSlot;
	public ScoreSlotItem itemSlot;
	public UIGrid slotGrid;

	public AudioClip moveInClip;
	public AudioClip scoreClip;

	public AudioSource numAudioSource;

	public AudioClip levelUpClip;

	public GameObject  levelUpNotificationObject;
	public GameObject gloveSignObject;
	/// <summary>
	/// Scene position the XP panel slides back to. It is captured in startInit before the panel is
	/// moved off screen, like the other stored positions.
	/// </summary>
	Vector3 xpGameObjectPosition;
	/// <summary>
	/// Fraction of the current level reached after the run's experience is added. moveXp adds the
	/// number of levels gained to it, so the bar target can go past 1.
	/// </summary>
	float XPRate;
	/// <summary>
	/// Sum of the endless, kill and headshot resources. The gold and cash counters end on this
	/// value.
	/// </summary>
	Resource totalResource;
	Vector3 missionTimeGameObjectPosition;
	/// <summary>
	/// Player level before this run's experience is added. It is compared with level to detect a
	/// level-up, and it selects the award entry.
	/// </summary>
	int originalLevel;
	Resource zombieKillAddResource;
	MissionReward missionReward;
	int level;
	Vector3 killsGameObjectPosition;
	Vector3 headshotsGameObjectPosition;
	Resource headshotAddResource;
	bool hasLevelup;


	Vector3 downObjectPosition;
	float originalXPRate;


	/// <summary>
	/// Runs alongside the panel coroutines. Its 2.5 s wait starts the bottom section after every
	/// panel has begun moving (the last starts at 0.8 s).
	/// </summary>
	IEnumerator downAnimation () {
		
		yield return new WaitForSeconds (2.5f);
		dividerObject.SetActive (true);
		iTween.MoveTo (downObject, downObjectPosition, 0.3f);
		
		yield return new WaitForSeconds (0.3f);

		// A counter runs only for a slot that startInit left active. Each counts from the endless
		// amount set as startNum up to the full total.
		if (goldSlot.gameObject.activeSelf) {
			goldSlot.label.gameObject.GetComponent<WordCountAnimation> ().endNum = totalResource.gold;
			goldSlot.label.gameObject.GetComponent<WordCountAnimation> ().startAnimation = true;
		}

		if (cashSlot.gameObject.activeSelf) {
			cashSlot.label.gameObject.GetComponent<WordCountAnimation> ().endNum = totalResource.cash;
			cashSlot.label.gameObject.GetComponent<WordCountAnimation> ().startAnimation = true;
		}

		// Looks up the equipped glove by item id. With no match the badge is hidden; otherwise the
		// sprite is chosen by id, and any other id keeps the sprite already set.
		WeaponConfiguration.Glove glove = GameSetting.GetInstance ().gloveWithId (GameSetting.GetInstance ().playerConfiguration.glove.itemId);
		
		if (glove == null) {
			gloveSignObject.SetActive (false);
		} else {
			gloveSignObject.SetActive(true);
			if(glove.id == "400001"){
				gloveSignObject.GetComponent<UISprite>().spriteName = "glove30";
			}

			if(glove.id == "400002"){
				gloveSignObject.GetComponent<UISprite>().spriteName = "glove50";
			}

			if(glove.id == "400003"){
				gloveSignObject.GetComponent<UISprite>().spriteName = "glove100";
			}

			
		}

		touchToContinueSprite.SetActive (true);

		// The award is read at the old level minus one, clamped at 0, and the Length check keeps
		// that index inside the array. For example, going from level 3 to 5 grants awards[2] once.
		// The award's items, gold and cash are granted here, and canClose stays false so that
		// closing waits for OnLevelupClosed.
		if (hasLevelup && GameSetting.GetInstance ().levelupAwardConfiguration.levelupAwards.Length > originalLevel) {

			levelUpNotificationObject.gameObject.SetActive(true);

			int tLevel = originalLevel - 1;
			if(tLevel < 0){
				tLevel = 0;
			}
			
			levelUpNotificationObject.GetComponent<LevelupController>().award =  GameSetting.GetInstance().levelupAwardConfiguration.levelupAwards[tLevel];
			levelUpNotificationObject.GetComponent<LevelupController>().scoreControllerGameObject = gameObject;
			levelUpNotificationObject.GetComponent<LevelupController>().updateData();

			GameSetting.GetInstance().rewardItems(levelUpNotificationObject.GetComponent<LevelupController>().award.item,levelUpNotificationObject.GetComponent<LevelupController>().award.itemNum);
			GameSetting.GetInstance ().addResource (new Resource (levelUpNotificationObject.GetComponent<LevelupController>().award.gold, levelUpNotificationObject.GetComponent<LevelupController>().award.cash));
			NGUITools.PlaySound(levelUpClip);
		} else {
			canClose = true;
		}
	}

	/// <summary>
	/// Panels start moving at 0.5, 0.6, 0.7 and 0.8 s (mission time, kills, headshots, XP). Each
	/// waits 0.3 s after its 0.15 s tween before starting its counter.
	/// </summary>
	IEnumerator moveHeadshots () {
		yield return new WaitForSeconds (0.7f);
		iTween.MoveTo (headshotsGameObject, headshotsGameObjectPosition, 0.15f);
		NGUITools.PlaySound (moveInClip);
		yield return new WaitForSeconds (0.3f);
		(headshots).GetComponent<WordCountAnimation> ().startAnimation = true;
	}

	IEnumerator moveKills () {
		yield return new WaitForSeconds (0.6f);
		iTween.MoveTo (killsGameObject, killsGameObjectPosition, 0.15f);
		NGUITools.PlaySound (moveInClip);
		yield return new WaitForSeconds (0.3f);
		WordCountAnimation _wAnim = (kills).GetComponent<WordCountAnimation> ();
		// Kills alone checks for a missing WordCountAnimation; the other counters call it
		// directly.
		if (_wAnim != null)
		{
			_wAnim.startAnimation = true;
		}
	}

	IEnumerator moveMissionTime () {
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (missionTimeGameObject, missionTimeGameObjectPosition, 0.15f);
		NGUITools.PlaySound (moveInClip);
		yield return new WaitForSeconds (0.3f);
		(missionTime).GetComponent<WordCountAnimation> ().startAnimation = true;
	}
	
	IEnumerator moveXp () {
		yield return new WaitForSeconds (0.8f);
		iTween.MoveTo (xpGameObject, xpGameObjectPosition, 0.15f);
		NGUITools.PlaySound(moveInClip);
		yield return new WaitForSeconds (0.3f);
		(xpBar).GetComponent<SlideBarValueAnimation> ().endValue = XPRate + level - originalLevel;
		float xpBarTime = (xpBar).GetComponent<SlideBarValueAnimation> ().endValue - (xpBar).GetComponent<SlideBarValueAnimation> ().startValue;
		xpBarTime /= 2;
		(xpBar).GetComponent<SlideBarValueAnimation> ().duration = xpBarTime;
		(xpBar).GetComponent<SlideBarValueAnimation> ().startAnimation = true;
		// The level label, hidden and already set to the new level in startInit, appears once the
		// bar's animation time has passed.
		yield return new WaitForSeconds (xpBarTime);
		(levelSprite).gameObject.SetActive(true);
	}

	/// <summary>
	/// Does nothing until canClose is set, either by downAnimation when no award is shown or by
	/// OnLevelupClosed. After that, a tap loads the game panel scene.
	/// </summary>
	public void OnClose () {
		if (canClose) {
			Debug.Log ("OnClose");
			LevelController.GetInstance ().loadLevelWithClearAndLoadingScen ("GamePanel");
		}
	}

	public void OnLevelupClosed () {
		canClose = true;
	}
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1.0f;
		// When transmitObject is not a MissionReward, the inspector test values fill a new one,
		// with 999 gold and cash as the endless resource.
		missionReward = LevelController.GetInstance ().transmitObject as MissionReward;
		if (missionReward == null) {
			missionReward = new MissionReward();
			missionReward.time = testMissionTime;
			missionReward.kills = testKills;
			missionReward.headshots = testHeadshots;
			missionReward.exp = testExp;
			missionReward.isSuccess = true;
			missionReward.lostHP = 0;
			missionReward.endlessResource = new Resource(999,999);
		}

		// startInit must run before these coroutines, because it stores the home positions they
		// tween back to and moves the panels off screen.
		startInit ();
		StartCoroutine (moveMissionTime ());
		StartCoroutine (moveKills ());
		StartCoroutine (moveHeadshots ());
		StartCoroutine (moveXp ());
		StartCoroutine (wordAnimation ());
		StartCoroutine (downAnimation ());
		Screen.lockCursor = false;
		Screen.showCursor = true;
		GameSetting.GetInstance ().playerConfiguration.shouldShowSwitchBtnHelper = false;
	}

	void startInit() {
		MissionReward.Rank missionRank;
		
		// Rank brackets: waves up to 5 are C, 6–20 are B, 21–40 are A, and anything above is S.
		// For example, wave 25 gives A.
		if (missionReward.wave <= 5) {
			missionRank = MissionReward.Rank.C;
		} else if (missionReward.wave <= 20) {
			missionRank = MissionReward.Rank.B;
		} else if (missionReward.wave <= 40) {
			missionRank = MissionReward.Rank.A;
		} else {
			missionRank = MissionReward.Rank.S;
		}

		Resource rankResource = missionReward.endlessResource;

		// Keeps the best wave reached. It is written to disk by the save call later in this
		// method.
		if (missionReward.wave > GameSetting.GetInstance ().playerConfiguration.maxEndlessSniperWave) {
			GameSetting.GetInstance ().playerConfiguration.maxEndlessSniperWave = missionReward.wave;
		}

		ThirdPartUtil.CountlyEvent ("ENDLESSSNIPER", "WAVE", missionReward.wave.ToString ());

		zombieKillAddResource = missionReward.resource;
		
		headshotAddResource = new Resource (0, missionReward.headshotCash);
		
		totalResource = rankResource + zombieKillAddResource + headshotAddResource;
		
		// Only rankResource is added to the player here. Kill and headshot resources count toward
		// the displayed total but are not added in this method.
		GameSetting.GetInstance ().playerConfiguration.resource += rankResource;
		
		Debug.Log ("missionResouce:" + rankResource.gold + "head:" + totalResource.gold + " zombieKillAddResource:" + zombieKillAddResource.gold);
		
		// A slot is hidden when its currency total is zero. For example, 50 endless, 30 from kills
		// and 20 headshot cash makes the cash counter run 50 → 100 in downAnimation.
		if (totalResource.cash > 0) {
			cashSlot.label.GetComponent<WordCountAnimation> ().startNum = rankResource.cash;
		} else {
			cashSlot.gameObject.SetActive (false);
		}
		
		if (totalResource.gold > 0) {
			goldSlot.label.GetComponent<WordCountAnimation> ().startNum = rankResource.gold;
		} else {
			goldSlot.gameObject.SetActive (false);
		}


		// Re-lays out the grid after slots may have been hidden.
		slotGrid.Reposition ();

		itemSlot.gameObject.SetActive (false);

		waveLabel.text = GameSetting.GetInstance().wordManager.GetWord("uiEndlessSniper1") + " " + missionReward.wave + " " + GameSetting.GetInstance().wordManager.GetWord("uiEndlessSniper2");
		
		// Level and rate are read before and after adding experience. The pair drives the level-up
		// check and the XP bar's start and end.
		originalXPRate = GameSetting.GetInstance().playerConfiguration.GetLevelRate();
		originalLevel = GameSetting.GetInstance().playerConfiguration.GetLevel();
		
		GameSetting.GetInstance().playerConfiguration.experience += missionReward.exp;
		
		XPRate = GameSetting.GetInstance().playerConfiguration.GetLevelRate();
		level = GameSetting.GetInstance().playerConfiguration.GetLevel();
		if(originalLevel < level){
			// On a level-up, whatever checkNewWeapon returns is placed in transmitObject for the
			// next scene.
			LevelController.GetInstance().transmitObject = GameSetting.GetInstance().checkNewWeapon(originalLevel,level);
			hasLevelup = true;
		}else{
			hasLevelup = false;
		}
		
		Debug.Log ("originalXPRate:" + originalXPRate + " " + XPRate + " " + GameSetting.GetInstance ().playerConfiguration.experience + " " + originalLevel);
		
		// Off-screen x in local units, half the fixed width plus 450 left of centre. For example,
		// a width of 1280 gives -1090.
		float widget_x1 = (-root.GetFixedWidth()/2-450);
		
		
		// World positions are captured before any panel moves, because iTween.MoveTo tweens to
		// them as world positions.
		missionTimeGameObjectPosition = missionTimeGameObject.transform.position;
		killsGameObjectPosition = killsGameObject.transform.position;
		headshotsGameObjectPosition =headshotsGameObject.transform.position;
		xpGameObjectPosition = xpGameObject.transform.position;
		downObjectPosition = downObject.transform.position;
		
		// Parks the bottom section at the lower edge until downAnimation slides it back up.
		downObject.transform.localPosition = new Vector3(0,-root.manualHeight/2,0.0f);
		xpBar.sliderValue = originalXPRate;
		(xpBar).GetComponent<SlideBarValueAnimation>().startValue = originalXPRate;
		(levelSprite).gameObject.SetActive(false);
		levelSprite.text = "Lv."+level;
		
		// Saves after the experience, resource and best-wave changes above.
		GameSetting.GetInstance().save();
		
		missionTimeGameObject.transform.localPosition  = new Vector3 (widget_x1, missionTimeGameObject.transform.localPosition.y, missionTimeGameObject.transform.localPosition.z);
		killsGameObject.transform.localPosition  = new Vector3 (widget_x1, killsGameObject.transform.localPosition.y, killsGameObject.transform.localPosition.z);
		headshotsGameObject.transform.localPosition  = new Vector3 (widget_x1, headshotsGameObject.transform.localPosition.y, headshotsGameObject.transform.localPosition.z);
		xpGameObject.transform.localPosition  = new Vector3 (widget_x1, xpGameObject.transform.localPosition.y, xpGameObject.transform.localPosition.z);
		
		(missionTime).GetComponent<WordCountAnimation> ().endNum = missionReward.time;
		(kills).GetComponent<WordCountAnimation> ().endNum = missionReward.kills;
		(headshots).GetComponent<WordCountAnimation> ().endNum = missionReward.headshots;
	}


	// Update is called once per frame
	void Update () {
		// Any left click or touch tries to close; OnClose ignores it until canClose is set.
		if (Input.GetMouseButtonDown (0)) {
			OnClose ();
		}
	}

	/// <summary>
	/// Plays the score sound 1.5 s after Start.
	/// </summary>
	IEnumerator wordAnimation () {
		yield return new WaitForSeconds (1.2f);
		yield return new WaitForSeconds (0.3f);
		NGUITools.PlaySound (scoreClip);
	}

}
