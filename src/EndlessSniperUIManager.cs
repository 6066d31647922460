/*
 * Drives the heads-up display for the endless sniper mode. It takes UI events such as buttons,
 * sliders and pause-menu callbacks and forwards them to EndlessSniperController. The controller
 * calls back the On* and Show* methods to refresh ammo, health, kills, waves, damage and
 * notifications. Three shared flags gate what passes through: isShowingSniper, isPauseUIOn and
 * isBestWaveOn. Firing and field-of-view changes reach the controller only while the scope view is
 * shown, and the pause menu opens only when neither the pause UI nor the best-wave panel is up.
 * updateData rebinds the grenade button and delegate to the configured grenade, and the item and
 * grenade paths call it after sending their message.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// OnPause and OnTutorialsPause assign this object as iPauseCallback on each spawned
/// SnipUIPauseManager, so the pause menu reaches these methods through that interface.
/// </summary>
public class EndlessSniperUIManager : MonoBehaviour, IUIItemSlotCallback, IPauseCallback {

	public EndlessSniperController endlessSniperController;

	/// <summary>
	/// Item and grenade actions reach this object through SendMessage with a method name, so the
	/// receiver needs a method of exactly that name; with Unity's default options a missing
	/// receiver logs an error.
	/// </summary>
	public GameObject itemMessageReciever;

	public UISprite grenadeSprite;
	public UILabel grenadeNumLabel;
	public GameObject grenadeBtnObject;
	public Transform pauseUI;
	public Transform pauseUIParent;
	
	public UISlider healthSlider;
	
	public UISlider proofSlider;
	
	public GameObject healthGameObject;
	
	public GameObject proofGameObject;
	
	public GameObject killNumObject;
	
	public GameObject missionTimeObject;
	
	public UILabel killNumLabel;
	public UILabel missionTimeLabel;
	
	public UISprite weapinSprite;
	

	public UILabel ammoLabel;
	public UILabel ammo2Label;
	public UISprite ammoBg;
	
	public UILabel hasGoldenClipSign;
	

	private delegate void ThrowGrenade();
	
	/// <summary>
	/// Assigned only in updateData when the configured grenade id matches a known grenade; until
	/// then it is null, so updateData must have bound it before _throwGrenade is called.
	/// </summary>
	private ThrowGrenade throwGrenade;
	
	public GameObject warningObject;
	public Transform warningObjectParent;
	public SnipUIItemSlot[] itemSlots;
	public HurtFadeController hurtFadeController;
	
	public GameObject successSignObject;
	public GameObject failedSignObject;
	
	/// <summary>
	/// Each of these is faded to alpha 0 over 0.5 s when the success or failed sign is shown.
	/// </summary>
	public GameObject[] hideUIs;
	
	public UIFont redNumFont;
	
	public NewZombieTypeController newZombieTypeController;
	public HurtDirectorController hurtDirectorController;
	
	public UISprite killAllOrProtectSprite;
	
	/// <summary>
	/// Set when OnPause spawns a pause UI and cleared in OnContinue, so repeated Escape presses
	/// cannot stack a second pause menu.
	/// </summary>
	private bool isPauseUIOn;
	
	private bool isNewZombieTypeControllerOn;
	
	public HeadShotUIController headShotUIController;
	
	public KillStreakUIController killStreakUIController;
	
	public GameObject flyGoldOriginal;
	
	public bool hasProof;
	
	public CrossHairManager crossHairManager;
	
	public MissionNotificationController missionNotificationController;
	
	public GameObject ammoObject;
	
	public DogBitController dogBitController;
	
	public ClawController clawController;
	
	private UserWeapon currentWeapon;
	
	public GameObject switchWeaponHelperLeft;
	public GameObject switchWeaponHelperRight;
	
	public GameObject aimWeaponHelperLeft;
	public GameObject aimWeaponHelperRight;
	
	public GameObject switchBtn;

	public GameObject luckOfAmmoNotify;
		
	public AudioClip alertClip;
	
	public bool showAimHelper;
	
	private bool _showZombieAttractToturial;
	/// <summary>
	/// The setter only ever switches the helper on; setting the tutorial flag to false leaves
	/// showZombieAttractHelper as it was.
	/// </summary>
	public bool showZombieAttractToturial {
		get { return _showZombieAttractToturial; }
		set {
			_showZombieAttractToturial = value;
			if( _showZombieAttractToturial ) {
				showZombieAttractHelper = true;
			}
		}
	}
	/// <summary>
	/// Cleared the first time a zombie attract item is used, which hides the helper on the next
	/// updateData.
	/// </summary>
	public bool showZombieAttractHelper;
	public GameObject zombieAttractHelper;

	public GameObject endlessSniper;
	
	public bool isShowingSniper;
	
	public EndlessSniperReloadViewController endlessSniperReloadViewController;
	public EndlessSniperScopeViewController endlessSniperScopeViewController;
	
	public GameObject flyingDamage;
	
	public Renderer muzzleFlashSniper;
	public Renderer muzzleFlashSVD;
	
	public GameObject bestWave;
	
	public Transform bestWaveParent;
	
	/// <summary>
	/// Read every frame by Update, which compares it with lastShowLuckAmmo to catch the frames
	/// where it turns on or off.
	/// </summary>
	public bool showLuckAmmo { get { return endlessSniperController.showLuckAmmo; } }
	
	
	public SFSM_Sniper_Zombie.StoryEnemyType enemyType { get; set; }
	
	public bool isEndlessSniper { get; set; }

	/// <summary>
	/// Does nothing once the controller reports the game is over; otherwise calls whichever throw
	/// method updateData bound.
	/// </summary>
	public void _throwGrenade() {
		if(!endlessSniperController.isOver) {
			throwGrenade();
		}
	}

	public void GotHurt (float angle)
	{
		hurtDirectorController.GotHurt(angle);
	}

	/// <summary>
	/// Fades the scope over 0.3 s and disables every child collider so the hidden controls stop
	/// taking touches. Clearing isShowingSniper makes OnStartFire and OnUpdateFV ignore input until
	/// the scope is shown again.
	/// </summary>
	public void hideEndlessSniper ()
	{
		TweenAlpha.Begin(endlessSniper, 0.3f, 0);
		foreach( Collider c in endlessSniper.GetComponentsInChildren<Collider>() ) {
			c.enabled = false;
		}
		isShowingSniper = false;
		endlessSniperController.changeToNonScopeMode();
	}

	public void OnAim ()
	{
		if(isShowingSniper) {
			hideEndlessSniper();
		} else {
			showEndlessSniper();
		}
	}
	
	/// <summary>
	/// ShowBestWave paused the controller, so closing the panel resumes it; clearing isBestWaveOn
	/// lets OnPause open the pause menu again.
	/// </summary>
	public void OnBestWaveClose() {
		if( endlessSniperController != null ) {
			endlessSniperController.OnContinue();
		}
		
		isBestWaveOn = false;
	}

	public void OnBuyAmmo ()
	{
		// A purchase is attempted only for a non-melee weapon, with no golden clip equipped (empty
		// item id), and while the controller's ammo is under the same 999 cap that OnUpdateAmmo
		// shows. currentWeapon is set by OnChangeWeapon, which must have run first.
		if( !currentWeapon.isMelee && GameSetting.GetInstance().playerConfiguration.goldenClip.itemId.Length <= 0 
					&& endlessSniperController.currentAmmo() < 999 ) 
		{
			Debug.Log("OnBuyAmmo");

			// Feedback appears only when buyAmmo returns true: a flying-gold effect showing the
			// cash spent, an ammo refresh and the purchase sound.
			if( GameSetting.GetInstance().buyAmmo(currentWeapon) ) {
				Resource bulletPrise = currentWeapon.buyAmmoResource();
						
				GameObject flyGold = (GameObject)Instantiate(flyGoldOriginal);
				flyGold.transform.parent = weapinSprite.transform.parent;
				// Places the gold effect at a fixed offset of (-100, -40, 5) from the weapon
				// sprite, under the same parent.
				flyGold.transform.localPosition = weapinSprite.transform.localPosition + new Vector3(-100, -40, 5);
				flyGold.transform.localScale = new Vector3(1, 1, 1);
							
				FlyingGoldController flyingGoldController = flyGold.GetComponent<FlyingGoldController>();
				flyingGoldController.startNegativeAnim(bulletPrise.cash, 0.5f);
						
				endlessSniperController.updateWeaponAmmo();
				
				if( GameSetting.GetInstance().playerConfiguration.isSoundOn ) {
					AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("audio/buy_bullet"), endlessSniperController.transform.position);
				}
			}
		}
	}
	
	public void OnChangeFireRate(float fireRate) {
		headShotUIController.fireRate = fireRate;
	}
	
	/// <summary>
	/// The sprite name is also the key for looking up the UserWeapon that OnBuyAmmo later reads.
	/// </summary>
	public void OnChangeWeapon (string name)
	{
		weapinSprite.spriteName = name;
		currentWeapon = GameSetting.GetInstance().weaponWithName(name);
	}
	
	public void OnContinue() {
		isPauseUIOn = false;
		
		if( endlessSniperController != null ) {
			endlessSniperController.OnContinue();
		}
	}

	public void OnExit ()
	{
		endlessSniperController.endlessSniperSFSM.OnExit();
	}
	

	public void OnHurt (int hp)
	{
		hurtFadeController.startHurt(hp);

	}

	public void OnNoAmmo ()
	{
		// Adding a TweenAlphaGroup to the ammo display is the no-ammo signal; checking for an
		// existing one first keeps repeated calls from stacking components.
		if( ammoObject.GetComponent<TweenAlphaGroup>() == null ) {
			TweenAlphaGroup tweenAlphaGroup = ammoObject.AddComponent<TweenAlphaGroup>();
		}
	}

	public void OnPause() {
		if( !isBestWaveOn && !isPauseUIOn ) {
			// Spawned at z -15; the tutorial pause uses 0 and the best-wave panel -25.
			Transform pauseUIInstance = (Transform)Instantiate(pauseUI);
			pauseUIInstance.gameObject.name = "PauseUI_C";
			pauseUIInstance.parent = pauseUIParent;
			pauseUIInstance.localScale = new Vector3(1, 1, 1);
			pauseUIInstance.localPosition = new Vector3(0, 0, -15);
			pauseUIInstance.gameObject.SetActive(true);
			
			pauseUIInstance.gameObject.GetComponent<SnipUIPauseManager>().iPauseCallback = this;
			
			if( endlessSniperController != null ) {
				endlessSniperController.OnPause();
			}
			
			isPauseUIOn = true;
		}
	}

	public void OnReload ()
	{
		// Reload requests are dropped once the game is over.
		if(!endlessSniperController.isOver) {
		endlessSniperController.OnReload();
		}
	}

	public void OnReloadUI (float duration)
	{
		StartCoroutine(reloadUI(duration));
	}
	
	/// <summary>
	/// The scope state is captured before hideEndlessSniper clears isShowingSniper, so only a scope
	/// that was open is restored. For example, a duration of 2 with the scope open hides it, runs
	/// the reload view for 2 s, then shows it again.
	/// </summary>
	IEnumerator reloadUI(float duration) {
		bool isShowing = isShowingSniper;
		
		//播放reload动画
		if( isShowing ) {
			hideEndlessSniper();
		}
		endlessSniperReloadViewController.startReload(duration);
		yield return new WaitForSeconds(duration);
		if( isShowing ) {
			showEndlessSniper();
		}
	}

	

	/// <summary>
	/// Fire starts only from the scope view.
	/// </summary>
	public void OnStartFire() {
		if( isShowingSniper ) {
		endlessSniperController.OnStartFire();
		}
	}
	
	/// <summary>
	/// Stop is forwarded regardless of scope state, so a shot started in the scope still stops
	/// after the scope is hidden.
	/// </summary>
	public void OnStopFire() {
		endlessSniperController.OnStopFire();
	}

	public void OnSwipWeapon() {
		
	}
	
	/// <summary>
	/// Unlike OnPause, this neither checks nor sets isPauseUIOn, does not pause the controller, and
	/// places the menu at z 0.
	/// </summary>
	public void OnTutorialsPause() {
		if(!endlessSniperController.isOver) {
		Transform pauseUIInstance = (Transform)Instantiate(pauseUI);
		pauseUIInstance.gameObject.name = "PauseUI_C";
		pauseUIInstance.parent = pauseUIParent;
		pauseUIInstance.localScale = new Vector3(1, 1, 1);
		pauseUIInstance.localPosition = new Vector3(0, 0, 0);
		pauseUIInstance.gameObject.SetActive(true);
		
		pauseUIInstance.gameObject.GetComponent<SnipUIPauseManager>().iPauseCallback = this;
		}
	}

	public void OnUpdateAmmo (int ammo, int max, bool isInfinity, bool hasGoldenClip)
	{
		ammoBg.spriteName = "bullets";
		// The maximum is capped at 999. For example, ammo 12 with max 1500 and no golden clip
		// shows "12/" and "999"; with a golden clip it shows "12/" plus the golden-clip sign;
		// infinite ammo shows "=".
		if(max > 999) {
			max = 999;
		}
		if(!isInfinity) {
			if(!hasGoldenClip) {
				ammoLabel.text = "" + ammo + "/";
				ammo2Label.text = max.ToString();
				hasGoldenClipSign.gameObject.SetActive(false);
			} else {
				ammoLabel.text = "" + ammo + "/";
				ammo2Label.text = "";
				hasGoldenClipSign.gameObject.SetActive(true);
			}
		} else {
			ammoLabel.text = "=";
			ammo2Label.text = "";
			hasGoldenClipSign.gameObject.SetActive(false);
		}
	}

	public void OnUpdateFV (float val)
	{
		// Field-of-view changes are passed on only while the scope is shown.
		if(isShowingSniper) {
			endlessSniperController.OnUpdateFV(val);
		}
	}

	public void OnUpdateHp (float healthRate, float proofRate)
	{
		// An exact zero is replaced with 0.000001; negative values pass through unchanged.
		if(proofRate == 0) {
			proofRate = 0.000001f;
		}
		if(healthRate == 0) {
			healthRate = 0.000001f;
		}
		healthSlider.sliderValue = healthRate;
		proofSlider.sliderValue = proofRate;
		
		// A negative proof rate hides the proof bar and moves the health bar to y = -30. Nothing
		// in this method shows the proof bar again.
		if(proofRate < 0) {
			proofGameObject.SetActive(false);
			healthGameObject.transform.localPosition = new Vector3(healthGameObject.transform.localPosition.x, 
				-30, 0);
		}
	}

	public void OnUpdateKillNum (int num, int sum)
	{
		killNumLabel.text = num.ToString() + "/" + sum.ToString();
		
		// Each call restarts the label's TweenScale, which briefly pops the label from scale 15
		// down to 10. Use OnUpdateKillNumWithNoAnim when no pop is wanted.
		TweenScale t = UITweener.Begin<TweenScale>(killNumLabel.gameObject, 0.3f);
		t.from = new Vector3(15, 15, 1);
		t.to = new Vector3(10, 10, 1);
	}
	
	public void OnUpdateKillNumWithNoAnim(int num, int sum) {
		killNumLabel.text = num.ToString() + "/" + sum.ToString();
	}

	public void OnUpdateKillStreak(int num)
	{
		killStreakUIController.ShowKillStreak(num);
	}

	/// <summary>
	/// The isOn argument is not read; the left/right layout is refreshed and then updateData
	/// rebuilds the helpers and grenade button.
	/// </summary>
	public void OnUpdateLeftHandAimState (bool isOn)
	{
		GetComponent<LeftRightUIController>().OnUpdateDate();
		updateData();
	}

	public void OnUpdateMusicState (bool isOn)
	{
		endlessSniperController.updateMusicState();
	}
	

	public void OnUpdateOil (float ammo, bool hasGoldenClip)
	{
		ammoBg.spriteName = "oilFrame";
		// Splits fuel into a whole and a two-digit truncated fraction. For example, 3.456 gives
		// "3." and "45". With a golden clip it shows "=" and no sign.
		if(!hasGoldenClip) {
			int ammoIntPart = (int)(ammo);
			int ammoDecPart = (int)((ammo -ammoIntPart) * 100);
			ammoLabel.text = "" + ammoIntPart + ".";
			ammo2Label.text = ammoDecPart.ToString("00");
			hasGoldenClipSign.gameObject.SetActive(false);
		} else {
			ammoLabel.text = "=";
			ammo2Label.text = "";
			hasGoldenClipSign.gameObject.SetActive(false);
		}
	}

	public void OnUpdateSensitivity (float val)
	{
		
	}

	public void OnUpdateSoundState (bool isOn)
	{
		// The isOn argument is not read; NGUI sound volume follows the stored sound setting, which
		// also governs the alert played by showWarningWord.
		if( GameSetting.GetInstance().playerConfiguration.isSoundOn ) {
			NGUITools.soundVolume = 1;
		} else {
			NGUITools.soundVolume = 0;
		}
	}

	public void OnUpdateTime (float time)
	{

	}

	public void OnUpdateWeapon (string name)
	{

	}

	/// <summary>
	/// Each item type is tested separately and sends its own method name to itemMessageReciever;
	/// the final updateData refreshes the grenade count and the helpers.
	/// </summary>
	public void OnUserItem (WeaponConfiguration.ShopItem item)
	{
		if (item is WeaponConfiguration.HeadLargen) {
			itemMessageReciever.SendMessage ("useHeadLargen");
		}

		if (item is WeaponConfiguration.HealthRecover) {
			itemMessageReciever.SendMessage ("healthRecover");
		}

		if (item is WeaponConfiguration.TimeFreeze) {
			itemMessageReciever.SendMessage ("timeFreeze");
		}

		if (item is WeaponConfiguration.ZombieAttractTarget) {
			itemMessageReciever.SendMessage ("throwZombieAttracTarget");
			
			if(showZombieAttractHelper){
				showZombieAttractHelper = false;
				updateData();
			}
		}

		if (item is WeaponConfiguration.NormalGrenade) {
			itemMessageReciever.SendMessage ("throwNormalGrenade");
		}

		if (item is WeaponConfiguration.HighGrenade) {
			itemMessageReciever.SendMessage ("throwHighGrenade");
		}

		if (item is WeaponConfiguration.BurnGrenade) {
			itemMessageReciever.SendMessage ("throwBurnGrenade");
		}
		
		updateData();
	}
	
	/// <summary>
	/// Holds the previous frame's showLuckAmmo so Update can react only to changes.
	/// </summary>
	private bool lastShowLuckAmmo = false;
	
	public AudioClip btn1;
	public AudioClip btn2;
	public AudioClip back;

	public void PlayButton1Sound ()
	{
		if( GameSetting.GetInstance().playerConfiguration.isSoundOn ) {
			AudioSource.PlayClipAtPoint(btn1, endlessSniperController.transform.position);
		}
	}
	
	public void PlayButton2Sound ()
	{
		if( GameSetting.GetInstance().playerConfiguration.isSoundOn ) {
			AudioSource.PlayClipAtPoint(btn2, endlessSniperController.transform.position);
		}
	}
	

	public void PlayButtonBackSound ()
	{
		if( GameSetting.GetInstance().playerConfiguration.isSoundOn ) {
			AudioSource.PlayClipAtPoint(back, endlessSniperController.transform.position);
		}
	}

	/// <summary>
	/// Sets the objective sprite and records the enemy type in enemyType.
	/// </summary>
	public void setStoryType (SFSM_Sniper_Zombie.StoryType type, SFSM_Sniper_Zombie.StoryEnemyType enmyType)
	{
		
		if(enmyType == SFSM_Sniper_Zombie.StoryEnemyType.Player) {
			killAllOrProtectSprite.spriteName = "xueliang";
			killAllOrProtectSprite.MakePixelPerfect();
		} else {
			killAllOrProtectSprite.spriteName = "xueliang";
			killAllOrProtectSprite.MakePixelPerfect();
		}
		
		enemyType = enmyType;

	}

	/// <summary>
	/// Turns off mouse, touch and keyboard input on the main UI camera; no method here turns them
	/// back on.
	/// </summary>
	public void setTouchDisable() {
		UICamera uiCamera = UICamera.mainCamera.GetComponent<UICamera>();
		uiCamera.useMouse = false;
		uiCamera.useTouch = false;
		uiCamera.useKeyboard = false;
	}
	
	private bool isBestWaveOn;

	/// <summary>
	/// Setting isBestWaveOn blocks OnPause until OnBestWaveClose. The view's fields are assigned
	/// before its updateData call so it renders the given wave, resource and exp. The controller is
	/// paused while the panel is up.
	/// </summary>
	public void ShowBestWave (int wave, Resource resource, int exp)
	{
		isBestWaveOn = true;
		GameObject bestWaveInstance = (GameObject)Instantiate(bestWave);
		bestWaveInstance.gameObject.name = "bestWave_C";
		bestWaveInstance.transform.parent = bestWaveParent;
		bestWaveInstance.transform.localScale = new Vector3(1, 1, 1);
		bestWaveInstance.transform.localPosition = new Vector3(0, 0, -25);
		bestWaveInstance.SetActive(true);
		
		bestWaveInstance.GetComponent<EndlessSniperBestWaveViewController>().wave = wave;
		bestWaveInstance.GetComponent<EndlessSniperBestWaveViewController>().resource = resource;
		bestWaveInstance.GetComponent<EndlessSniperBestWaveViewController>().exp = exp;
		bestWaveInstance.GetComponent<EndlessSniperBestWaveViewController>().endlessSniperUIManager = this;
		bestWaveInstance.GetComponent<EndlessSniperBestWaveViewController>().updateData();
		
		if(endlessSniperController != null) {
			endlessSniperController.OnPause();
		}
		
		
	}

	public void ShowBit ()
	{
		dogBitController.ShowBit();
	}

	public void ShowClaw(bool isLeft) {
		clawController.ShowClaw(isLeft);
	}

	public void ShowDamage (int damage)
	{
		// Random.Range with ints excludes the upper bound, so 50 damage displays as 50 to 59, and
		// the position jitters by -5 to 4 on each axis around (26, 16).
		damage += Random.Range(0, 10);
		
		GameObject flyingDamageInstance = (GameObject)Instantiate(flyingDamage);
		flyingDamageInstance.transform.parent = warningObjectParent;
		flyingDamageInstance.transform.localScale = new Vector3(1, 1, 1);
		flyingDamageInstance.transform.localPosition = new Vector3(26 + Random.Range(-5, 5), 16 + Random.Range(-5, 5), 0);
	
		FlyingDamageViewController flyingDamageViewController = flyingDamageInstance.GetComponent<FlyingDamageViewController>();
		flyingDamageViewController.setDamage(damage);
	}

	/// <summary>
	/// Fades the scope back in over 0.3 s and re-enables its colliders and scope mode, mirroring
	/// hideEndlessSniper.
	/// </summary>
	public void showEndlessSniper ()
	{
		TweenAlpha.Begin(endlessSniper, 0.3f, 1);
		foreach( Collider c in endlessSniper.GetComponentsInChildren<Collider>() ) {
			c.enabled = true;
		}
		isShowingSniper = true;
		endlessSniperController.changeToScopeMode();
	}
	
	IEnumerator showEndlessSniperDelay() {
		
		yield return new WaitForSeconds(0.5f);
		
		showEndlessSniper();
	}

	public void ShowFailedSignObject ()
	{
		// Disables the HurtFadeController on this GameObject (not the hurtFadeController field)
		// before fading out the hideUIs and showing the sign.
		GetComponent<HurtFadeController>().enabled = false;
		foreach( GameObject g in hideUIs ) {		
			TweenAlphaGroup.Begin(g, 0.5f, 0);
		}
		failedSignObject.SetActive(true);
	}

	public void ShowHeadShot (int gold)
	{
		headShotUIController.ShowHeadShot(gold);
		
		// Plays only if the clip is not already playing, so rapid headshots do not restart it.
		if(!endlessSniperController.headShootSource.isPlaying && GameSetting.GetInstance().playerConfiguration.isSoundOn) {
			endlessSniperController.headShootSource.Play();
		}
	}
	
	public void showMissionWords(string[] words) {
		
		// Reads words[0], so the array must hold at least one entry.
		Debug.Log("showMissionWords:" + words.Length + " 1:" + words[0]);
		missionNotificationController.ShowNotification(words);
	}
	

	public void ShowSuccessSignObject ()
	{
		GetComponent<HurtFadeController>().enabled = false;
		foreach( GameObject g in hideUIs ) {
			TweenAlphaGroup.Begin(g, 0.5f, 0);
		}
		successSignObject.SetActive(true);
	}

	public void showWarningWord (string word)
	{
		GameObject warningObjectInstance = (GameObject)Instantiate(warningObject);
		warningObjectInstance.transform.parent = warningObjectParent;
		warningObjectInstance.transform.localPosition = new Vector3(0, 0, 0);
		warningObjectInstance.transform.localScale = new Vector3(1, 1, 1);
		NGUITools.PlaySound(alertClip);
		warningObjectInstance.GetComponent<MissionWarningWord>().SetWord(word);
	}

	/// <summary>
	/// The scope starts hidden; players already familiar with scope mode get it shown automatically
	/// after 0.5 s.
	/// </summary>
	private void Start ()
	{
		isPauseUIOn = false;
		
		killNumLabel.text = "0";
		
		isEndlessSniper = true;
		
		isShowingSniper = true;
		setStoryType(SFSM_Sniper_Zombie.StoryType.KillAll, SFSM_Sniper_Zombie.StoryEnemyType.Player);
		isShowingSniper = false;
		
		if( GameSetting.GetInstance().playerConfiguration.isNotNewToScopeMode ) {
			StartCoroutine(showEndlessSniperDelay());
		}
	}
	
	/// <summary>
	/// Each throw method is ignored after game over; updateData then refreshes the grenade count
	/// and button binding.
	/// </summary>
	public void throwBurnGrenade ()
	{
		if(!endlessSniperController.isOver) {
			itemMessageReciever.SendMessage ("throwBurnGrenade");
			updateData();
		}
	}
	
	public void throwHighGrenade ()
	{
		if(!endlessSniperController.isOver) {
			itemMessageReciever.SendMessage ("throwHighGrenade");
			updateData();
		}
	}
	
	public void throwNormalGrenade ()
	{
		if(!endlessSniperController.isOver) {
			itemMessageReciever.SendMessage ("throwNormalGrenade");
			updateData();
		}
	}

	private void Update ()
	{
		// Escape opens the pause menu only once tutorials are over.
		if( Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver ) {
			OnPause();
		}

		// On the frame showLuckAmmo turns on, the notice is shown if tutorials are over and it has
		// been shown fewer than 2 times; the counter then rises. On the frame it turns off, the
		// notice is hidden.
		if(!lastShowLuckAmmo && showLuckAmmo) {
			if( GameSetting.GetInstance().isTutorialsOver && GameSetting.GetInstance().playerConfiguration.luckOfAmmoNotifyShowedTimes < 2 ) {
				luckOfAmmoNotify.SetActive(true);
			
				GameSetting.GetInstance().playerConfiguration.luckOfAmmoNotifyShowedTimes ++;
			}
		}

		if(lastShowLuckAmmo && !showLuckAmmo) {
			luckOfAmmoNotify.SetActive(false);
		}
		lastShowLuckAmmo = showLuckAmmo;
	}

	public void updateData ()
	{
		// Activates the scope's gun model matching the controller's current weapon name, then
		// hides the switch and aim helpers and the switch button.
		endlessSniperScopeViewController.activeGun(endlessSniperController.weapon.name);
				
		
		switchWeaponHelperRight.SetActive(false);
		switchWeaponHelperLeft.SetActive(false);
		
		
		aimWeaponHelperLeft.SetActive(false);
		aimWeaponHelperRight.SetActive(false);
		
		switchBtn.SetActive(false);
		
		string grenadeId = GameSetting.GetInstance().playerConfiguration.grenade.itemId;
		
		WeaponConfiguration.ShopItem grenade = null;
		
		// The grenade id picks both the UIButtonMessage function name and the delegate used by
		// _throwGrenade, so the button and the throw path call the same method. An unknown id logs
		// an error and leaves both as they were.
		if(grenadeId == GameSetting.GetInstance().weaponConfiguration.normalGrenade.id) {
			grenade = GameSetting.GetInstance().weaponConfiguration.normalGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwNormalGrenade";
			throwGrenade = new ThrowGrenade(throwNormalGrenade);
		} else if(grenadeId == GameSetting.GetInstance().weaponConfiguration.highGrenade.id) {
			grenade = GameSetting.GetInstance().weaponConfiguration.highGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwHighGrenade";
			throwGrenade = new ThrowGrenade(throwHighGrenade);
		} else if(grenadeId == GameSetting.GetInstance().weaponConfiguration.burnGrenade.id) {
			grenade = GameSetting.GetInstance().weaponConfiguration.burnGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwBurnGrenade";
			throwGrenade = new ThrowGrenade(throwBurnGrenade);
		} else {
			Debug.LogError("Empty grenade");
		}
		
		if(grenade != null) {
		grenadeNumLabel.gameObject.SetActive(true);
		int packNum = GameSetting.GetInstance().getPackItemNum(grenade.id);
		grenadeNumLabel.text = packNum.ToString();
		// The count label turns green when any grenades are in the pack and red at zero.
		if(packNum > 0 ) {
			grenadeNumLabel.color = new Color(0.6235294f, 0.9019608f, 0.3490196f, 1);
		} else {
			grenadeNumLabel.color = new Color(1, 0, 0, 1);
		}
		} else {
			grenadeNumLabel.gameObject.SetActive(false);
		}
		
		grenadeBtnObject.SetActive(false);
		grenadeNumLabel.gameObject.SetActive(false);
		
		// The zombie-attract helper is visible only when both the tutorial flag and the helper
		// flag are true.
		if( !showZombieAttractToturial ) {
			zombieAttractHelper.SetActive(false);
		} else {
			if( showZombieAttractHelper ) {
				zombieAttractHelper.SetActive(true);
			} else {
				zombieAttractHelper.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// The wave number is written into missionTimeLabel.
	/// </summary>
	public void updateWave (int wave)
	{
		missionTimeLabel.text = wave.ToString();
	}

	
}
