/*
 * Drives the in-game sniper HUD: it shows health, ammo, kills, timer, grenade and item slots, and
 * turns button presses into calls on PlayerPropsManager or into SendMessage calls on
 * itemMessageReciever. Most state comes from the GameSetting singleton, and updateData rebuilds
 * the grenade button, the item slots and the left- or right-hand helper hints from it after every
 * action that can change them. The game side pushes values in through the OnUpdate* methods, and
 * the pause panel it spawns calls back through IPauseCallback. Almost every action is blocked once
 * storyController.isOver is true, so nothing fires after a mission ends.
 */
using UnityEngine;

public class SnipUIManager : MonoBehaviour, IPauseCallback,IUIItemSlotCallback {
	/// <summary>
	/// Target of the SendMessage calls for item use and grenade throws; it must have methods with
	/// those exact names.
	/// </summary>
	public GameObject itemMessageReciever;

	public UISprite grenadeSprite;
	public UILabel grenadeNumLabel;
	public GameObject grenadeBtnObject;

	public Transform pauseUI;
	public Transform pauseUIParent;
	public PlayerPropsManager playerPropsManager;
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

	public UILabel hasGoldenClipSign;//含有金弹夹标示
	public GameObject warningObject;
	public Transform warningObjectParent;
	//每个背包槽
	public SnipUIItemSlot[] itemSlots;
	//受伤fade
	public HurtFadeController hurtFadeController;
	//通关
	public GameObject successSignObject;
	public GameObject failedSignObject;
	//胜利与失败的时候隐藏的其他ui
	public GameObject[] hideUIs;

	public UIFont redNumFont;

	public NewZombieTypeController newZombieTypeController;


	public StoryController storyController;

	public HurtDirectorController hurtDirectorController;

	public UISprite killAllOrProtectSprite;

	public HeadShotUIController headShotUIController;

	public KillStreakUIController killStreakUIController;

	public GameObject flyGoldOriginal;

	public bool hasProof;

	public CrossHairManager crossHairManager;
	
	public MissionNotificationController missionNotificationController;
	
	public GameObject ammoObject;

	public DogBitController dogBitController;

	public ClawController clawController;
	
	public GameObject switchWeaponHelperLeft;
	public GameObject switchWeaponHelperRight;
	public GameObject aimWeaponHelperLeft;
	public GameObject aimWeaponHelperRight;

	public GameObject switchBtn;


	public GameObject luckOfAmmoNotify;
	public AudioClip alertClip;

	/// <summary>
	/// One-shot hint flags: OnAim clears showAimHelper and OnUserItem clears
	/// showZombieAttractHelper, and each then calls updateData to hide the hint.
	/// </summary>
	public bool showAimHelper = false;
	public bool showZombieAttractHelper = false;
	public GameObject zombieAttractHelper;

	public AudioClip btn1;
	public AudioClip btn2;
	public AudioClip back;

	/// <summary>
	/// Bound by updateData to whichever throw method matches the equipped grenade, so the touch
	/// path and _throwGrenade need no id lookup of their own.
	/// </summary>
	private delegate void ThrowGrenade();
	private ThrowGrenade throwGrenade;


	private bool _showZombieAttractToturial = false;
	
	/// <summary>
	/// Wires every slot back to this manager before the first updateData so slot presses reach
	/// OnUserItem.
	/// </summary>
	void Start () {
		isPauseUIOn = false;
		killNumLabel.text = "0";
		missionTimeLabel.text = "0:00";
		isEndlessSniper = false;

		foreach(SnipUIItemSlot itemSlot in itemSlots){
			itemSlot.iUIItemSlotCallback = this;
		}

		updateData();
	}
	
	/// <summary>
	/// Escape opens the pause panel only after the tutorials are over; OnPause itself ignores
	/// repeated presses while a panel is open.
	/// </summary>
	void Update () {
		//mac下的esc键
		if(Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver){
			OnPause();
		}

		// Acts only when showLuckAmmo turns from false to true, so the notice appears once per
		// change, and at most twice in total because of the luckOfAmmoNotifyShowedTimes counter.
		if(lastShowLuckAmmo == false && showLuckAmmo == true){
			if(GameSetting.GetInstance().isTutorialsOver && GameSetting.GetInstance().playerConfiguration.luckOfAmmoNotifyShowedTimes < 2){
				luckOfAmmoNotify.SetActive(true);
				GameSetting.GetInstance().playerConfiguration.luckOfAmmoNotifyShowedTimes ++;
			}
		}

		// When showLuckAmmo turns back to false the notice is hidden, whether or not it was shown.
		if(lastShowLuckAmmo == true && showLuckAmmo == false){
			luckOfAmmoNotify.SetActive(false);
		}

		lastShowLuckAmmo = showLuckAmmo;
	}

	/// <summary>
	/// Value of showLuckAmmo from the previous frame, used to detect when it changes.
	/// </summary>
	private bool lastShowLuckAmmo = false;

	/// <summary>
	/// Reads raw touches by raycasting each one into the NGUI layer up to 80 units and matches the
	/// hit collider's name by substring, tested in order grenade, reload, aim, fireBtn. A finger
	/// that is down, moving or still repeats its action every call, and a lifted or cancelled touch
	/// on fireBtn stops firing.
	/// </summary>
	private void ProcessEventAboutShoot(){
		RaycastHit hit;
		float rayDistance = 80f;
		UICamera uiCamera = UICamera.mainCamera.GetComponent<UICamera>();
		Camera cam = uiCamera.cachedCamera;

		for(int i=0;i<Input.touchCount;i++){
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
				Ray ray = cam.ScreenPointToRay(touch.position);
				if(Physics.Raycast(ray, out hit, rayDistance, 1 << LayerMask.NameToLayer("NGUI"))){
					string btnName = hit.collider.gameObject.name;
					if(btnName.Contains("grenade")){
						throwGrenade();
					}else if(btnName.Contains("reload")){
						OnReload();
					}else if(btnName.Contains("aim")){
						OnAim();
					}else if(btnName.Contains("fireBtn")){
						OnStartFire_Mouse();
					}
				}
			}else if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended){
				Ray ray = cam.ScreenPointToRay(touch.position);
				if(Physics.Raycast(ray, out hit, rayDistance, 1 << LayerMask.NameToLayer("NGUI"))){
					string btnName = hit.collider.gameObject.name;
					if(btnName.Contains("fireBtn")){
						OnStopFire_Mouse();
					}
				}
			}
		}
	}

	//try to update control helper
	public void updateData(){
		
		// The switch hint shows on the side opposite the aim hand, and only when a second weapon
		// exists and the player has not yet switched.
		if(GameSetting.GetInstance().secondWeapon != null && 
			GameSetting.GetInstance().playerConfiguration.shouldShowSwitchBtnHelper){
			if(GameSetting.GetInstance().playerConfiguration.isLeftHandAim){
				switchWeaponHelperLeft.SetActive(false);
				switchWeaponHelperRight.SetActive(true);	
			}else{
				switchWeaponHelperRight.SetActive(false);
				switchWeaponHelperLeft.SetActive(true);	
			}

		}else{
			switchWeaponHelperRight.SetActive(false);
			switchWeaponHelperLeft.SetActive(false);
		}

		if(showAimHelper){
			if(GameSetting.GetInstance().playerConfiguration.isLeftHandAim){
				aimWeaponHelperLeft.SetActive(true);
				aimWeaponHelperRight.SetActive(false);	
			}else{
				aimWeaponHelperLeft.SetActive(false);
				aimWeaponHelperRight.SetActive(true);	
			}
	
		}else{
			aimWeaponHelperLeft.SetActive(false);
			aimWeaponHelperRight.SetActive(false);
		}

		// The switch button needs both weapons; if either is null it is hidden.
		if(GameSetting.GetInstance().secondWeapon == null || GameSetting.GetInstance().mainWeapon == null){
			switchBtn.SetActive(false);
		}else{
			switchBtn.SetActive(true);
		}

		// Matches the equipped grenade id against the three known grenades and binds both the NGUI
		// button's message name and the throwGrenade delegate to the same method. If none match,
		// an error is logged and both keep their previous binding.
		string grenadeName = GameSetting.GetInstance().playerConfiguration.grenade.itemId;
		WeaponConfiguration.ShopItem grenadeItem = null;
		if(grenadeName == GameSetting.GetInstance().weaponConfiguration.normalGrenade.id){
			grenadeItem = GameSetting.GetInstance().weaponConfiguration.normalGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwNormalGrenade";
			throwGrenade = throwNormalGrenade;
		}else if(grenadeName == GameSetting.GetInstance().weaponConfiguration.highGrenade.id){
			grenadeItem = GameSetting.GetInstance().weaponConfiguration.highGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwHighGrenade";
			throwGrenade = throwHighGrenade;
		}else if(grenadeName == GameSetting.GetInstance().weaponConfiguration.burnGrenade.id){
			grenadeItem = GameSetting.GetInstance().weaponConfiguration.burnGrenade;
			grenadeBtnObject.GetComponent<UIButtonMessage>().functionName = "throwBurnGrenade";
			throwGrenade = throwBurnGrenade;
		}else{
			Debug.LogError("Empty grenade");
		}
		//更新item
		if(grenadeItem != null){
			grenadeNumLabel.gameObject.SetActive(true);
			int grenadeCount = GameSetting.GetInstance().getPackItemNum(grenadeItem.id);

			grenadeNumLabel.text = grenadeCount.ToString();
			if(grenadeCount>0){
				grenadeNumLabel.color = new Color(159f/255f,230f/255f,89f/255f,1f);
			}else{
				grenadeNumLabel.color = new Color(1f,0f/255f,0f/255f,1f);
			}
		}else{
			grenadeNumLabel.gameObject.SetActive(false);
		}

		
		// Normal mode: each configured slot with a non-empty id is shown with its matching item,
		// and empty slots are hidden. An id that matches none of the four items still shows the
		// slot, with a null item.
		if(!showZombieAttractToturial){
			//更新所有的item
			for(int i=0;i<GameSetting.GetInstance().playerConfiguration.itemSlots.Length;i++){
				PlayerConfiguration.EquipSlot eSlot = GameSetting.GetInstance().playerConfiguration.itemSlots[i];
				if(eSlot!=null && eSlot.itemId!=null && eSlot.itemId.Length>0){
					WeaponConfiguration.ShopItem item = null;
					if(eSlot.itemId == GameSetting.GetInstance().weaponConfiguration.headLargen.id){
						item = GameSetting.GetInstance().weaponConfiguration.headLargen;
					}

					if(eSlot.itemId == GameSetting.GetInstance().weaponConfiguration.healthRecover.id){
						item = GameSetting.GetInstance().weaponConfiguration.healthRecover;
					}

					if(eSlot.itemId == GameSetting.GetInstance().weaponConfiguration.timeFreeze.id){
						item = GameSetting.GetInstance().weaponConfiguration.timeFreeze;
					}

					if(eSlot.itemId == GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget.id){
						item = GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget;
					}

					itemSlots[i].gameObject.SetActive(true);
					itemSlots[i].item = item;
					itemSlots[i].updateData();
					// The health-recover check component is added only once per slot object, so
					// repeated updateData calls do not stack copies.
					if(itemSlots[i].gameObject.GetComponent<CheckHealthRecoverBtn>() == null && item == GameSetting.GetInstance().weaponConfiguration.healthRecover){
						CheckHealthRecoverBtn checkHealthRecoverBtn = itemSlots[i].gameObject.AddComponent<CheckHealthRecoverBtn>();
						checkHealthRecoverBtn.iPlayerState = playerPropsManager;
					}
				}else{
					itemSlots[i].gameObject.SetActive(false);
				}
			}
			zombieAttractHelper.SetActive(false);	
		}else{
			for(int i=0;i<GameSetting.GetInstance().playerConfiguration.itemSlots.Length;i++){
				if(i == 0){
					itemSlots[i].gameObject.SetActive(true);
					itemSlots[i].item = GameSetting.GetInstance().weaponConfiguration.zombieAttractTarget;
					itemSlots[i].updateData();
				}else{					
					itemSlots[i].gameObject.SetActive(false);
				}
			}
			if(showZombieAttractHelper){
				zombieAttractHelper.SetActive(true);
			}else{
				zombieAttractHelper.SetActive(false);
			}
		}
	}

	//动作
	public void OnAim(){
		if(!storyController.isOver){
			playerPropsManager.OnAim();
		}

		if(showAimHelper){
			showAimHelper = false;
			updateData();
		}
	}

	/// <summary>
	/// On buy ammo.
	/// </summary>
	public void OnBuyAmmo(){
		if(!currentWeapon.isMelee && GameSetting.GetInstance().playerConfiguration.goldenClip.itemId.Length <= 0 &&
			playerPropsManager.currentAmmo() < 999){
			if(GameSetting.GetInstance().buyAmmo(currentWeapon)){
					Resource res = currentWeapon.buyAmmoResource();
					
					// Spawns the flying gold effect under the weapon sprite's parent, offset
					// (-100, -40, 5) from the sprite, playing the cash spent over 0.5 s.
					GameObject flyGo = Instantiate(flyGoldOriginal) as GameObject;
					flyGo.transform.parent = weapinSprite.transform.parent;
					flyGo.transform.localPosition = weapinSprite.transform.localPosition + new Vector3(-100f,-40,5f);
					flyGo.transform.localScale = new Vector3(1f,1f,1f);
					flyGo.GetComponent<FlyingGoldController>().startNegativeAnim(res.cash, 0.5f);
					
					playerPropsManager.updateWeaponAmmo();
					if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
						AudioSource.PlayClipAtPoint(Resources.Load("audio/buy_bullet") as AudioClip, playerPropsManager.transform.position);
					}
				}
		}
	}
	
	/// <summary>
	/// On fire rate change
	/// </summary>
	/// <param name="fireRate">Fire rate.</param>
	public void OnChangeFireRate(float fireRate){
		headShotUIController.fireRate = fireRate;
	}

	/// <summary>
	/// On change weapon 
	/// </summary>
	public void OnChangeWeapon(string name){
		weapinSprite.spriteName = name;
		currentWeapon = GameSetting.GetInstance().weaponWithName(name);
		GameSetting.GetInstance().curWpName = name;
	}

	/// <summary>
	/// On pause close
	/// </summary>
	public void OnContinue(){
		isPauseUIOn = false;
		if(playerPropsManager != null){
			playerPropsManager.OnContinue();
		}
	}
		
	/// <summary>
	/// On press exit
	/// </summary>
	public void OnExit(){
		// Exit is allowed only once tutorialsState is past 48 or the TutorialOver pref is 1. The
		// time scale is reset to 1 before the GamePanel scene loads.
		if(GameSetting.GetInstance().playerConfiguration.tutorialsState > 48 
			|| PlayerPrefs.GetInt("TutorialOver", 0) == 1){
			Time.timeScale = 1f;
			playerPropsManager.OnGameExit();
			LevelController.GetInstance().loadLevelWithClearAndLoadingScen("GamePanel");
		}
	}
	
	/// <summary>
	/// On hurt
	/// </summary>
	/// <param name="hp">Hp.</param>
	public void OnHurt(int hp){
		hurtFadeController.startHurt(hp);
	}

	/// <summary>
	/// On no ammo.
	/// </summary>
	public void OnNoAmmo(){
		// The presence check keeps repeated no-ammo calls from stacking several alpha tweens on
		// the ammo display.
		if(ammoObject.GetComponent<TweenAlphaGroup>() == null){
			TweenAlphaGroup alpha = ammoObject.AddComponent<TweenAlphaGroup>();

		}
	}

	/// <summary>
	/// On press pause
	/// </summary>
	public void OnPause(){
		// Opens a panel only when none is open, this HUD is active and the story is still running.
		// The panel copy sits at z -15 in front of the HUD, gets this manager as its callback,
		// pauses the player and then shows an interstitial ad.
		if(!isPauseUIOn && gameObject.activeSelf && !storyController.isOver){
			Transform temp = Instantiate(pauseUI) as Transform;
			temp.gameObject.name = "PauseUI_C";
			temp.parent = pauseUIParent;
			temp.localScale = new Vector3(1f,1f,1f);
			temp.localPosition = new Vector3(0,0,-15f);
			temp.gameObject.SetActive(true);	
			temp.gameObject.GetComponent<SnipUIPauseManager>().iPauseCallback = this;
			
			if(playerPropsManager != null){
				playerPropsManager.OnPause();
			}
			isPauseUIOn = true;
			//show inter
			CytarenSdk.Instance.ShowInterstitial();
		}
	}
	
	/// <summary>
	/// On press reload
	/// </summary>
	public void OnReload(){
		// Reload, start fire, swap and item use all ignore input after the story is over; stop
		// fire does not, so a held trigger can always be released.
		if(!storyController.isOver){
			playerPropsManager.OnReload();
		}
	}
	
	private void OnStartFire_Mouse(){
		if(!storyController.isOver){
			playerPropsManager.OnStartFire();
		}
	}
	/// <summary>
	/// On press/stop firing
	/// </summary>
	public void OnStartFire(){
		OnStartFire_Mouse();
	}

	private void OnStopFire_Mouse(){
		playerPropsManager.OnStopFire();
	}
	public void OnStopFire(){
		OnStopFire_Mouse();
	}

	/// <summary>
	/// On press swip weapon
	/// </summary>
	public void OnSwipWeapon(){
		if(!storyController.isOver){
			playerPropsManager.OnSwipWeapon();
			GameSetting.GetInstance().playerConfiguration.shouldShowSwitchBtnHelper = false;
			updateData();
		}
	}

	/// <summary>
	/// Tutorial variant: the panel sits at z 0, and neither isPauseUIOn nor the player's pause
	/// state is changed.
	/// </summary>
	public void OnTutorialsPause(){
		if(!storyController.isOver){
			Transform temp = Instantiate(pauseUI) as Transform;
			temp.gameObject.name = "PauseUI_C";
			temp.parent = pauseUIParent;
			temp.localScale = new Vector3(1f,1f,1f);
			temp.localPosition = new Vector3(0,0,0);
			temp.gameObject.SetActive(true);	
			
			temp.gameObject.GetComponent<SnipUIPauseManager>().iPauseCallback = this;
		}
	}
	
	/// <summary>
	/// On ammo update 
	/// </summary>
	/// <param name="ammo">Ammo.</param>
	/// <param name="max">Max.</param>
	/// <param name="isInfinity">If set to <c>true</c> is infinity.</param>
	/// <param name="hasGoldenClip">If set to <c>true</c> has golden clip.</param>
	public void OnUpdateAmmo(int ammo, int max, bool isInfinity, bool hasGoldenClip){
		// Values above 999 are shown as 999. With a golden clip only the current count and a slash
		// are shown next to the sign; infinite ammo shows "=". For example ammo 30, max 1500 and
		// no clip gives "30/" and "999".
		ammoBg.spriteName = "bullets";

		if(max > 999){
			max = 999;
		}
		
		if(!isInfinity){
			if(!hasGoldenClip){
				ammoLabel.text = string.Empty + ammo + "/";
				ammo2Label.text = max.ToString();
				
				hasGoldenClipSign.gameObject.SetActive(false);
			}else{
				ammoLabel.text = string.Empty + ammo + "/";
				ammo2Label.text = string.Empty;

				hasGoldenClipSign.gameObject.SetActive(true);
			}
			
		}else{
			ammoLabel.text = "=";
			ammo2Label.text = string.Empty;

			hasGoldenClipSign.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// On hp value update
	/// </summary>
	/// <param name="healthRate">health</param>
	/// <param name="proofRate">proof</param>
	public void OnUpdateHp(float healthRate, float proofRate){
		// A negative proofRate means there is no armour bar: it is hidden and the health bar moves
		// to y -30. Nothing here shows the bar again.
		healthSlider.sliderValue = healthRate;
		proofSlider.sliderValue = proofRate;
		
		//没有proof
		if(proofRate < 0){
			proofGameObject.SetActive(false);
			healthGameObject.transform.localPosition = new Vector3(healthGameObject.transform.localPosition.x
				                                                               ,-30f
				                                                               ,0f);
		}
	}
	
	/// <summary>
	/// On kill num value update
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="sum">Sum.</param>
	public void OnUpdateKillNum(int num, int sum){
		// Shows the kills still needed over the total. With num 17 and sum 20 the label reads
		// "3/20", and since 3 < 6 the red font and a 15-to-10 scale pulse are applied. Each such
		// call adds another TweenScale.
		killNumLabel.text = (sum-num).ToString() + "/" + sum.ToString();
		//如果接近胜利
		if(sum-num < 6){
			killNumLabel.font = redNumFont;
			
			TweenScale ts = killNumLabel.gameObject.AddComponent<TweenScale>();
			ts.duration = 0.3f;
			ts.from = new Vector3(15,15f,1f);
			ts.to = new Vector3(10f,10f,1f);
		}
	}

	/// <summary>
	/// On kill streaw update
	/// </summary>
	/// <param name="num">Number.</param>
	public void OnUpdateKillStreak(int num){
		killStreakUIController.ShowKillStreak(num);
	}
	
	/// <summary>
	/// On pause switcher update
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is on.</param>
	public void OnUpdateLeftHandAimState(bool isOn){
		// Refreshes the mirrored layout first, then the hint sides that depend on isLeftHandAim.
		GetComponent<LeftRightUIController>().OnUpdateDate();
		updateData();
	}
	
	/// <summary>
	/// On pause switcher update
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is on.</param>
	public void OnUpdateMusicState(bool isOn){
		playerPropsManager.updateMusicState();
	}
	
	/// <summary>
	/// Raises the update oil event.
	/// </summary>
	/// <param name="ammo">Ammo.</param>
	/// <param name="hasGoldenClip">If set to <c>true</c> has golden clip.</param>
	public void OnUpdateOil(float ammo, bool hasGoldenClip){
		// Fuel is shown as the whole part plus two truncated decimals. Oil 12.345 gives "12." and
		// "34". With a golden clip it shows "=" and the clip sign stays hidden.
		ammoBg.spriteName = "oilFrame";
		if(!hasGoldenClip){
			int ammoIntPart = (int)ammo;
			int ammoDecPart = (int)((ammo - ammoIntPart)*100);
			ammoLabel.text = string.Empty + ammoIntPart + ".";
			ammo2Label.text = ammoDecPart.ToString();
			
			hasGoldenClipSign.gameObject.SetActive(false);
		}else{
			ammoLabel.text = "=";
			ammo2Label.text = string.Empty;
			
			hasGoldenClipSign.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// On pause slider update
	/// </summary>
	/// <param name="val">Sensitivity.</param>
	public void OnUpdateSensitivity(float val){
		playerPropsManager.OnUpdateSensitivity();
	}
	
	/// <summary>
	/// On pause switcher update
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is on.</param>
	public void OnUpdateSoundState(bool isOn){
		// Reads the stored setting instead of isOn, because the pause panel writes the setting
		// before it calls this.
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
			NGUITools.soundVolume = 1f;
			}else{
				NGUITools.soundVolume = 0f;
			}
	}
	
	/// <summary>
	/// On time update
	/// </summary>
	/// <param name="time">Time.</param>
	public void OnUpdateTime(float time){
		// Negative time is clamped to 0. 75.4 s becomes 75, so 1 minute and 15 seconds reads
		// "1:15", and 65 reads "1:05" thanks to zero padding. Below 11 s every call adds a scale
		// pulse and switches to the red font.
		if(time < 0f){
			time = 0f;
		}

		int iTime = (int)time;
		
		string minuteValue = (iTime/60).ToString();
		
		int secondI = iTime%60;
		string secondValue = secondI.ToString();
		
		if(secondI<10){
			secondValue = "0" + secondValue;	
		}
		
		missionTimeLabel.text = minuteValue + ":" + secondValue;
		//如果小于10s 使用红色字体
		if(time < 11){
			TweenScale ts = missionTimeLabel.gameObject.AddComponent<TweenScale>();
			ts.duration = 0.3f;
			ts.from = new Vector3(15,15f,1f);
			ts.to = new Vector3(10f,10f,1f);
			
			missionTimeLabel.font = redNumFont;
		}
	}
	/// <summary>
	/// On weapon update
	/// </summary>
	/// <param name="name">Name.</param>
	public void OnUpdateWeapon(string name){
	}
	
	public void OnUserItem(WeaponConfiguration.ShopItem item){
		if(!storyController.isOver){
			// Dispatches on the item's runtime type to a named message on itemMessageReciever,
			// then calls updateData so counts and slots reflect what was used. Using the attract
			// item also retires its tutorial hint.
			if(item is WeaponConfiguration.HeadLargen){
				itemMessageReciever.SendMessage("useHeadLargen");
			}
			
			if(item is WeaponConfiguration.HealthRecover){
				itemMessageReciever.SendMessage("healthRecover");
			}
			
			if(item is WeaponConfiguration.TimeFreeze){
				itemMessageReciever.SendMessage("timeFreeze");
			}

			if(item is WeaponConfiguration.ZombieAttractTarget){
				itemMessageReciever.SendMessage("throwZombieAttracTarget");
				if(showZombieAttractHelper){
					showZombieAttractHelper = false;
					updateData();
				}
			}
			
			if(item is WeaponConfiguration.NormalGrenade){
				itemMessageReciever.SendMessage("throwNormalGrenade");
			}
			
			if(item is WeaponConfiguration.HighGrenade){
				itemMessageReciever.SendMessage("throwHighGrenade");
			}
			
			if(item is WeaponConfiguration.BurnGrenade){
				itemMessageReciever.SendMessage("throwBurnGrenade");
			}
			
			updateData();
		}
	}

	public void PlayButton1Sound(){
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
			AudioSource.PlayClipAtPoint(btn1, playerPropsManager.transform.position);
		}
	}
	
	public void PlayButton2Sound(){
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
			AudioSource.PlayClipAtPoint(btn2, playerPropsManager.transform.position);
		}
	}
	
	public void PlayButtonBackSound(){
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn){
			AudioSource.PlayClipAtPoint(back, playerPropsManager.transform.position);
		}
	}
	
	public SFSM_Sniper_Zombie.StoryEnemyType enemyType {get;set;}
	
	public bool isEndlessSniper {get;set;}
	
	/// <summary>
	/// Sets the type of the mission.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="enmyType">Enmy type.</param>
	public void setStoryType(SFSM_Sniper_Zombie.StoryType type, SFSM_Sniper_Zombie.StoryEnemyType enmyType){
		// A Bunker story hides the timer; every other story type hides the kill counter.
		if(type == SFSM_Sniper_Zombie.StoryType.Bunker){
			missionTimeObject.SetActive(false);
		}else{
			killNumObject.SetActive(false);
		}
		
		if(enmyType == SFSM_Sniper_Zombie.StoryEnemyType.NoShotZombie){
			killAllOrProtectSprite.spriteName = "xueliang";
			killAllOrProtectSprite.MakePixelPerfect();
		}else{
			killAllOrProtectSprite.spriteName = "xueliang";
			
			killAllOrProtectSprite.MakePixelPerfect();
		}
		enemyType = enmyType;
	}

	/// <summary>
	/// Sets the touch disable.
	/// </summary>
	public void setTouchDisable(){
		// Turns off mouse, touch and keyboard on the main NGUI camera, blocking all further HUD
		// input.
		UICamera targetCamera = UICamera.mainCamera.GetComponent<UICamera>();
		targetCamera.useMouse = false;
		targetCamera.useTouch = false;
		targetCamera.useKeyboard = false;
	}
	/// <summary>
	/// 咬.
	/// </summary>
	public void ShowBit(){
		dogBitController.ShowBit();
	}

	/// <summary>
	/// 爪子.
	/// </summary>
	/// <param name="isLeft">If set to <c>true</c> is left.</param>
	public void ShowClaw(bool isLeft){
		clawController.ShowClaw(isLeft);
	}

	/// <summary>
	/// Raises the lost event.
	/// </summary>
	public void ShowFailedSignObject(){
		// Turns off the hurt fade on this object and fades the listed HUD parts out over 0.5 s
		// before the sign appears.
		GetComponent<HurtFadeController>().enabled = false;
		foreach(GameObject go in hideUIs){
			TweenAlphaGroup.Begin(go, 0.5f, 0f);
		}
		failedSignObject.SetActive(true);
	}

	/// <summary>
	/// Shows the head shot.
	/// </summary>
	public void ShowHeadShot(int gold){
		headShotUIController.ShowHeadShot(gold);
		// The head-shot sound is started only when it is not already playing, so rapid head shots
		// do not restart it.
		if(!playerPropsManager.headShootSource.isPlaying && GameSetting.GetInstance().playerConfiguration.isSoundOn){
			playerPropsManager.headShootSource.Play();
		}
	}

	/// <summary>
	/// Shows the mission words.
	/// </summary>
	/// <param name="words">Words.</param>
	public void showMissionWords(string[] words){
		// The log line reads words[0], so an empty array throws here before the notification is
		// shown.
		Debug.Log("showMissionWords:"+words.Length+" 1:" +words[0] );
		missionNotificationController.ShowNotification(words);
	}

	/// <summary>
	/// Shows the new zombie type controller.
	/// </summary>
	/// <param name="zombies">Zombies.</param>
	public void ShowNewZombieTypeController(string[] zombies){
		// Shows the new-zombie panel at 0.8 alpha and pauses the player;
		// hideNewZombieTypeController undoes both.
		isNewZombieTypeControllerOn = true;
		newZombieTypeController.gameObject.SetActive(true);
		newZombieTypeController.snipUIManager = this;
		newZombieTypeController.setZombies(zombies);
		
		TweenAlpha ta = newZombieTypeController.gameObject.AddComponent<TweenAlpha>();
		ta.duration = 0.5f;
		ta.from = 0f;
		ta.to = 0.8f;

		playerPropsManager.OnPause();
	}

	/// <summary>
	/// Raises the succeeded event.
	/// </summary>
	public void ShowSuccessSignObject(){
		GetComponent<HurtFadeController>().enabled = false;
		foreach(GameObject go in hideUIs){
			TweenAlphaGroup.Begin(go, 0.5f, 0f);
		}
		successSignObject.SetActive(true);
	}

	/// <summary>
	/// Shows the warning word.
	/// </summary>
	/// <param name="word">Word.</param>
	public void showWarningWord(string word){
		GameObject go = Instantiate(warningObject) as GameObject;
		go.transform.parent = warningObjectParent;
		go.transform.localPosition = new Vector3(0f,0f,0f);
		go.transform.localScale = new Vector3(1f,1f,1f);

		NGUITools.PlaySound(alertClip);
		go.GetComponent<MissionWarningWord>().SetWord(word);
	}

	/// <summary>
	/// Throw the burn grenade.
	/// </summary>
	public void throwBurnGrenade(){
		if(!storyController.isOver){
			itemMessageReciever.SendMessage("throwBurnGrenade");
			updateData();
		}
	}

	/// <summary>
	/// Throw the high grenade.
	/// </summary>
	public void throwHighGrenade(){
		if(!storyController.isOver){
			itemMessageReciever.SendMessage("throwHighGrenade");
			updateData();
		}
	}

	/// <summary>
	/// Throw the normal grenade.
	/// </summary>
	public void throwNormalGrenade(){
		if(!storyController.isOver){
			itemMessageReciever.SendMessage("throwNormalGrenade");
			updateData();
		}
	}

	/// <summary>
	/// Throw the grenade.
	/// </summary>
	public void _throwGrenade(){
		if(!storyController.isOver){
			throwGrenade();
		}
	}

	/// <summary>
	/// On passed angle
	/// </summary>
	/// <param name="angle">Angle.</param>
	public void GotHurt(float angle){
		hurtDirectorController.GotHurt(angle);
	}
	
	/// <summary>
	/// Hides the new zombie type controller.
	/// </summary>
	public void hideNewZombieTypeController(){
		if(isNewZombieTypeControllerOn){
			// Acts only while the panel is up: it fades the panel out, resumes the player and the
			// mission, and destroys the panel after 0.5 s so the fade can finish.
			TweenAlpha ta = newZombieTypeController.gameObject.AddComponent<TweenAlpha>();
			ta.duration = 0.5f;
			ta.from = 0.8f;
			ta.to = 0f;

			playerPropsManager.OnContinue();
			storyController.continueMission();
			Destroy(newZombieTypeController.gameObject,0.5f);
			isNewZombieTypeControllerOn = false;
		}
	}


	public bool showLuckAmmo{
		get{
			return playerPropsManager.showLuckAmmo;
		}
	}

	/// <summary>
	/// Setting this to true also turns on the attract hint; setting it to false leaves the hint as
	/// it is. updateData must run afterwards for the slots to change.
	/// </summary>
	public bool showZombieAttractToturial{
		get{
			return _showZombieAttractToturial;
		}
		set{
			_showZombieAttractToturial = value;
			if(_showZombieAttractToturial){
				showZombieAttractHelper = true;
			}
		}
	}

	private bool isPauseUIOn;
	private bool isNewZombieTypeControllerOn;

	/// <summary>
	/// Null until OnChangeWeapon runs.
	/// </summary>
	private UserWeapon currentWeapon;
}
