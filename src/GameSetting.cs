/*
 * Holds the game's one shared state object. The constructor loads the player configuration and the
 * item pack from PlayerPrefs, or from the bundled text resources when a key is missing or cannot
 * be parsed. It then builds the weapon list from WeaponTableData rows and reads the tips, before
 * running tutorial rollbacks, daily timers and versionCode migrations. Other code reaches the
 * object through GetInstance, which builds it on first use. Purchase, reward, equip and unlock
 * methods change playerConfiguration and userPack in memory, and most of them then call save,
 * which writes both back to PlayerPrefs as JSON. The live balance is kept in
 * playerConfiguration.resource; the gold and cash fields hold an encoded copy that only save
 * refreshes and only loading decodes.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Text;
using System.Collections.Generic;
using System;

/// <summary>
/// The constructor is private, so instances come only from GetInstance or refreshGameSetting.
/// </summary>
public class GameSetting {
	
	/// <summary>
	/// Names of TextAssets loaded with Resources.Load. player and pack hold the starting JSON for
	/// playerConfiguration and userPack, and weapon is parsed into weaponConfiguration.
	/// </summary>
	public static string RES_TEXT_PLAYER = "player";
	public static string RES_TEXT_WEAPON = "weapon";
	public static string RES_TEXT_PACK = "pack";
	/// <summary>
	/// The tips asset is split on newlines into the tips array in the constructor.
	/// </summary>
	public static string RES_TEXT_TIPS = "tips";
	/// <summary>
	/// These packs replace userPack when reset15 and reset28 roll a player back to those tutorial
	/// checkpoints.
	/// </summary>
	public static string RES_TEXT_PACK15 = "pack15";
    public static string RES_TEXT_PACK28 = "pack28";
    public static string RES_TEXT_LVUPREWARD = "levelupAward";

	public static string RES_TEXT_ZOMBIE_MISSION="snip_zombie_mission";
	public static string RES_TEXT_ZOMBIE_WEAPON="snip_zombie_weapon";
	public static string RES_TEXT_WORD_CN = "word_cn";
	
	/// <summary>
	/// PlayerPrefs key for completeMissionThisSession. save writes it and the constructor reads it
	/// back, so the count is restored on the next launch instead of starting at zero.
	/// </summary>
	public const string TAG_MISSION_COMPLETE_CNT="TAG_MISSION_COMPLETE_CNT";
    /// <summary>
    /// PlayerPrefs key read into failOfferGift at construction; the value defaults to an empty
    /// string when the key is absent.
    /// </summary>
    public const string TAG_FAIL_OFFER_GIFT = "fail_offer_gift_name";

    public enum BANK_SOURCE {
        TOPBAR = 0,
        MAP = 1,
        BOTTOMPANEL = 2,
        LUCKOFMONEY = 3
    }

    public BANK_SOURCE bankSource;

    /// <summary>
    /// PlayerPrefs keys under which save stores userPack and playerConfiguration as JSON.
    /// </summary>
    private const string UserPackKey = "UserPackKey";
	private const string PlayerConfigurationKey = "PlayerConfigurationKey";
	public bool isInstallFreedom;
	public WeaponConfiguration weaponConfiguration;
	public PlayerConfiguration playerConfiguration;
	
	public UserPack userPack;
	public StaticMissionContent staticMissionContent;
	public UserWeapon[] weapons;
	public WordManager wordManager;
	public DailyTaskController dailyTaskController;
    /// <summary>
    /// checkSpecialOffTime does nothing until playerConfiguration.completeMissionsCount reaches
    /// this value.
    /// </summary>
    public const int specialOffShowedAfterMissionCount = 10;
    public long specialOffDuration;

    /// <summary>
    /// Live (not encoded) gold that reset15 and reset28 give the player.
    /// </summary>
    private const int INIT_GOLD = 180;
    public const int RATIO_OFFER_INIT = 30;
    public const int LEVEL_HARD_BASIC = 3;
	public string[] tips;
	
	public bool notShowAdThisSession;
	/// <summary>
	/// Incremented by every completeMission call and persisted by save under
	/// TAG_MISSION_COMPLETE_CNT.
	/// </summary>
	public int completeMissionThisSession;
	public bool notShowFirstPurchaseBonusThisSession;
	public bool hasShowedRateThisSession;
    public int failTimes;
    public long firstOpenDate;
    public bool needPopupSpecialOff;
    public int vungleShowedState;
    /// <summary>
    /// Index in staticMissionContent.missions of the last mission passed to completeMission; it
    /// stays 0 until a match is found.
    /// </summary>
    public int curMissionIndex;

    /// <summary>
    /// Counts completeMission calls made while curWpName is "MP5". It starts at 0 on each
    /// construction and save does not persist it.
    /// </summary>
    public int completecntbyMpFive;

    private LevelupAwardConfiguration _levelupAwardConfiguration;	
	
	/// <summary>
	/// The single instance returned by GetInstance; refreshGameSetting replaces it.
	/// </summary>
	private static GameSetting mGameSetting;

    /// <summary>
    /// Refills list_missionPos with six fixed points, and the Clear keeps a repeat call from
    /// appending a second set. Several y values are written as 300 minus a number; for example 300f
    /// - 314f stores -14.
    /// </summary>
    private void InitMissionPos() {
        Vector2 pos = Vector2.zero;
        list_missionPos.Clear();
        pos.x = 95f; pos.y = 106f;
        list_missionPos.Add(pos);
        pos.x = 26f; pos.y = 300f - 314f;
        list_missionPos.Add(pos);
        pos.x = 115f; pos.y = 300 - 360f;
        list_missionPos.Add(pos);
        pos.x = 194f; pos.y = 300f - 323f;
        list_missionPos.Add(pos);
        pos.x = 278f; pos.y = 98f;
        list_missionPos.Add(pos);
        pos.x = 312f; pos.y = 300 - 329f;
        list_missionPos.Add(pos);
    }
    /// <summary>
    /// Field initializers run before the constructor body, so this list already exists when the
    /// constructor calls InitMissionPos, even though it is declared below that method.
    /// </summary>
    public List<Vector2> list_missionPos = new List<Vector2>();
	/// <summary>
	/// Backing fields for mainWeapon and secondWeapon. The setters swap them rather than let one
	/// weapon sit in both.
	/// </summary>
	private UserWeapon _secondWeapon;
	private UserWeapon _mainWeapon;
	
	private bool isFirst=true;
	
	/// <summary>
	/// completeMission compares this against "MP5" to update completecntbyMpFive.
	/// </summary>
	public string curWpName=string.Empty;
    public string failOfferGift=string.Empty;
    public bool isLevelHardOfferWeapon = false;
	
	public static StaticMissionContent.Mission nextMission;
	public static float firstLoadTime;
	/// <summary>
	/// The order of steps matters. The configuration and pack must exist before the tutorial
	/// rollback and the mission array sizing. dailyTaskController must be created before the first
	/// checkTime, which calls it. setNewVersion runs last so the versionCode migrations still see
	/// the stored version.
	/// </summary>
	private GameSetting () {
		InitMissionPos();

        // PlayerPrefs.GetString returns an empty string for a missing key, which the Length check
        // treats like an absent date.
        string firstOpenDateStr = PlayerPrefs.GetString("firstOpenDate");
		
        bool needStoreFirstOpenDate = true;
        if (firstOpenDateStr != null && firstOpenDateStr.Length > 0) {
            needStoreFirstOpenDate = false;
            try {
                // A stored value that fails to parse sets needStoreFirstOpenDate again, so the
                // date is replaced with the current time below.
                firstOpenDate = Int64.Parse(firstOpenDateStr);

            } catch (Exception) {
                needStoreFirstOpenDate = true;
            }
        }
        if (needStoreFirstOpenDate) {
            // Stored as local DateTime ticks in string form. canShowVungle divides by 10,000,000
            // to turn ticks into seconds.
            this.firstOpenDate = System.DateTime.Now.ToLocalTime().Ticks;
            PlayerPrefs.SetString("firstOpenDate", this.firstOpenDate.ToString());
        }
        Debug.Log("firstOpenDate:" + firstOpenDate);
        
        ThirdPartUtil.CountlyEvent("GAME_LANCH");

		isInstallFreedom=false;
		hasShowedRateThisSession=false;
        vungleShowedState = 0;
		completeMissionThisSession=PlayerPrefs.GetInt(TAG_MISSION_COMPLETE_CNT,0);
        failOfferGift = PlayerPrefs.GetString(TAG_FAIL_OFFER_GIFT, string.Empty);
        curMissionIndex = 0;
		completecntbyMpFive = 0;
		notShowAdThisSession=true;

        isLevelHardOfferWeapon = false;
		notShowFirstPurchaseBonusThisSession=true;
		
		string userPackString;
		// A pack read from the bundled file is not written to PlayerPrefs here; it reaches storage
		// on the next save.
		if(PlayerPrefs.HasKey(UserPackKey)){
			userPackString=PlayerPrefs.GetString(UserPackKey);
			Debug.Log("Read UserPackString from PlayerPrefs:"+userPackString);
		}else{
			TextAsset userPackText=Resources.Load(RES_TEXT_PACK, typeof(TextAsset)) as TextAsset;
			if(userPackText==null){
				Debug.LogError("pack not exists");
			}
			userPackString=userPackText.text;
			Debug.Log("Read userPackString from file:"+userPackString);
		}
		
		try {
			JsonReader packReader=new JsonReader(userPackString);
			userPack = JsonMapper.ToObject<UserPack>(packReader);
		} catch (Exception e) {
			Debug.LogError("Pack error:"+e);
			userPack = JsonMapper.ToObject<UserPack>(new JsonReader((Resources.Load(RES_TEXT_PACK, typeof(TextAsset)) as TextAsset).text));
		}
		Debug.Log("userPack:"+userPack.pack.Length);
		
		string playerConfigurationString;
		if(PlayerPrefs.HasKey(PlayerConfigurationKey)){
			playerConfigurationString=PlayerPrefs.GetString(PlayerConfigurationKey);
			Debug.Log("Read PlayerConfigurationKey from PlayerPrefs:"+playerConfigurationString);
		}else{
			TextAsset playerConfigurationText=Resources.Load(RES_TEXT_PLAYER, typeof(TextAsset)) as TextAsset;
			if(playerConfigurationText==null){
				Debug.LogError("player configuration not exists");
			}
			playerConfigurationString=playerConfigurationText.text;
			
			Debug.Log("Read playerConfigurationString from file:"+playerConfigurationString);
			// Unlike the pack, a bundled configuration is written to PlayerPrefs straight away.
			PlayerPrefs.SetString(PlayerConfigurationKey, playerConfigurationString);
		}
		try {
			JsonReader playerConfigurationReader=new JsonReader(playerConfigurationString);
			playerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(playerConfigurationReader);
			// Stored gold and cash are encoded as live*4-1, so (stored+1)/4 recovers the live
			// amount. For example, a stored 719 gives (719+1)/4 = 180. save applies the inverse.
			playerConfiguration.resource=new Resource((playerConfiguration.gold+1)/4,(playerConfiguration.cash+1)/4);
		} catch (Exception e) {
			Debug.LogError(e);
			TextAsset playerConfigurationText=Resources.Load(RES_TEXT_PLAYER, typeof(TextAsset)) as TextAsset;
			if(playerConfigurationText==null){
				Debug.LogError("player configuration not exists");
			}
			playerConfigurationString=playerConfigurationText.text;
			
			PlayerPrefs.SetString(PlayerConfigurationKey, playerConfigurationString);
			JsonReader playerConfigurationReader=new JsonReader(playerConfigurationString);
			playerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(playerConfigurationReader);
			playerConfiguration.resource=new Resource((playerConfiguration.gold+1)/4,(playerConfiguration.cash+1)/4);
			
			playerConfigurationText=Resources.Load(RES_TEXT_PACK, typeof(TextAsset)) as TextAsset;
			
			if(playerConfigurationText==null){
				Debug.LogError("pack not exists");
			}
			JsonReader userPackReader=new JsonReader(playerConfigurationText.text);
			userPack = JsonMapper.ToObject<UserPack>(userPackReader);
		}
		
		// A saved tutorialsState from 0 to 14 leads to reset, which deletes every PlayerPrefs key,
		// including the firstOpenDate just written, and reloads the configuration and pack from
		// the bundled files.
		if(playerConfiguration.tutorialsState>=0&&playerConfiguration.tutorialsState<15){
			
			playerConfiguration.tutorialsState=1;
			
			reset();
			
		}
		
		// States 16 to 27 roll back to the checkpoint at 15, and states 29 to 47 roll back to 28.
		// Exactly 15 and exactly 28 are left alone. For example, a saved 20 becomes 15 with the
		// pack15 items.
		if(playerConfiguration.tutorialsState>15&&playerConfiguration.tutorialsState<28){
			
			playerConfiguration.tutorialsState=15;
			
			reset15();
			
		}
        if (playerConfiguration.tutorialsState > 28 && playerConfiguration.tutorialsState < 48) {

            playerConfiguration.tutorialsState = 28;

            reset28();

        }

		staticMissionContent=new StaticMissionContent(this);
		// A new player has no progress array yet, so one flag per mission is created, all false.
		if(playerConfiguration.missionPrecess==null){
			//play first time
			playerConfiguration.missionPrecess=new bool[staticMissionContent.missions.Length];
		}
		
		// Weapons are built from WeaponTableData rows. The ids are first collected in first-seen
		// order, then each weapon takes its shared fields from its first matching row and one
		// property entry per row.
		WeaponTableData weaponTableData=new WeaponTableData();
		TextAsset weaponTable=Resources.Load(RES_TEXT_WEAPON, typeof(TextAsset)) as TextAsset;
		if(weaponTable==null){
			Debug.LogError("player configuration not exists");
		}
		Debug.Log("weapon:"+weaponTable.text);
		JsonReader weaponReader=new JsonReader(weaponTable.text);
		weaponConfiguration = JsonMapper.ToObject<WeaponConfiguration>(weaponReader);
		
		List<string> weaponIds=new List<string>();
		for(int i=0;i<weaponTableData.rows.Length;i++){
			WeaponTableData.WeaponTableDataRow item=weaponTableData.rows[i];
			if(!weaponIds.Contains(item.id)){
				weaponIds.Add(item.id);
			}
		}
		weapons=new UserWeapon[weaponIds.Count];
		for(int i=0;i<weaponIds.Count;i++){
			string id=weaponIds[i];
			WeaponConfiguration.Weapon newWeapon=new WeaponConfiguration.Weapon();
			
			List<WeaponTableData.WeaponTableDataRow> weaponPropertyList=new List<WeaponTableData.WeaponTableDataRow>();
			for(int j=0;j<weaponTableData.rows.Length;j++){
				if(weaponTableData.rows[j].id==id){
					weaponPropertyList.Add(weaponTableData.rows[j]);
				}
			}
			newWeapon.id=weaponPropertyList[0].id;
			newWeapon.name=weaponPropertyList[0].name;
            newWeapon.showName = weaponPropertyList[0].showName;
            newWeapon.description = weaponPropertyList[0].description;
			newWeapon.pricePerClip=weaponPropertyList[0].pricePerClip;
			newWeapon.buyClipCount=weaponPropertyList[0].buyClipCount;
            newWeapon.feature = weaponPropertyList[0].feature;
			
			// The property array has one slot per row for this id and is indexed by item.level, so
			// the levels for an id must run from 0 to count-1. For example, three rows with levels
			// 0, 1 and 2 fill property[0..2]; a level of 3 would throw.
			newWeapon.property=new WeaponConfiguration.WeaponProperty[weaponPropertyList.Count];
			for(int j=0;j<weaponPropertyList.Count;j++){
				WeaponTableData.WeaponTableDataRow item=weaponPropertyList[j];				
				newWeapon.property[item.level]=new WeaponConfiguration.WeaponProperty(){
					acc=item.acc,
					ammo=item.ammo,
					cash=item.cash,
					damage=item.damage,
					fireRate=item.fireRate,
					gold=item.gold,
					reloadRate=item.reloadRate,
					unlockCash=item.unlockCash,
					unlockGold=item.unlockGold,
					unlockLevel=item.unlockLevel,

                    Rdamage = item.Rdamage,
                    RfireRate = item.RfireRate,
                    RreloadRate = item.RreloadRate,
                    Rammo = item.Rammo,
                    Racc = item.Racc
				};
				
				
			}
			weapons[i]=new UserWeapon(newWeapon,this);
		}
		
		// Both assignments go through the mainWeapon and secondWeapon setters, which rewrite the
		// slot item ids and call save.
		string weaponId1=playerConfiguration.leftWeapon.itemId;
		string weaponId2=playerConfiguration.rightWeapon.itemId;
		foreach(UserWeapon weapon in weapons){
			if(weapon.id==weaponId1){
				mainWeapon=weapon;
			}
			if(weapon.id==weaponId2){
				secondWeapon=weapon;
			}
		}
		
		//load configuration of tips
		TextAsset tipsText=Resources.Load(RES_TEXT_TIPS, typeof(TextAsset)) as TextAsset;
		if(tipsText==null){
			Debug.LogError("tips configuration not exists");
		}
		// Splitting on '\n' leaves an empty last piece when the file ends with a newline, and only
		// that last piece is dropped. For example, "a\nb\n" splits into three pieces and gives two
		// tips.
		char[] charSeparator=new char[]{'\n'};
		string[] tmpTips = tipsText.text.Split(charSeparator);
		
		if(tmpTips[tmpTips.Length-1].Length<=0){
			tips=new string[tmpTips.Length-1];
		}else{
			tips=new string[tmpTips.Length];
		}
		for(int i=0;i<tips.Length;i++){
			tips[i]=tmpTips[i];
		}
		Debug.Log("tips:"+tips.Length);

		
		wordManager=new WordManager();
		dailyTaskController=new DailyTaskController(this);

        // Exactly eight recommend entries are expected, each given a fixed item. Entries 6 and 7
        // use the third bulletproof and the third glove, so those arrays need at least three
        // entries. Any other count leaves the entries unchanged and only logs an error.
        if (weaponConfiguration.failRecommendItems.Length == 8) {
            weaponConfiguration.failRecommendItems[0].item = weaponConfiguration.headLargen;
            weaponConfiguration.failRecommendItems[1].item = weaponConfiguration.timeFreeze;
            weaponConfiguration.failRecommendItems[2].item = weaponConfiguration.zombieAttractTarget;
            weaponConfiguration.failRecommendItems[3].item = weaponConfiguration.burnGrenade;
            weaponConfiguration.failRecommendItems[4].item = weaponConfiguration.goldenClip;
            weaponConfiguration.failRecommendItems[5].item = weaponConfiguration.goldenBullet;
            weaponConfiguration.failRecommendItems[6].item = weaponConfiguration.bulletProofs[2];
            weaponConfiguration.failRecommendItems[7].item = weaponConfiguration.gloves[2];
        } else {
            Debug.LogError("FailRecommendItem num not 8:" + weaponConfiguration.failRecommendItems.Length);
        }

        // This must run after dailyTaskController is created, because checkTime calls
        // dailyTaskController.checkTime.
        checkTime();

		// Migrates saves older than versionCode 5 that have at least two completed missions. Flags
		// 0 and 1 keep their places, each older flag i of 2 or more moves to i+5 and is dropped if
		// that falls past the current mission count, and 2 to 6 are marked complete. For example,
		// an old flag 3 lands at 8.
		if(playerConfiguration.versionCode<5 && playerConfiguration.completeMissionsCount>=2 ){
			bool[] container=new bool[staticMissionContent.missions.Length];
			for(int i=0;i<playerConfiguration.missionPrecess.Length;i++){
				if(i<2){
					container[i]=playerConfiguration.missionPrecess[i];
				}else{
					if(i+5<container.Length){
						container[i+5]=playerConfiguration.missionPrecess[i];
					}
				}
			}
			for(int i=2;i<7;i++){
				container[i]=true;
			}
			playerConfiguration.missionPrecess=container;
		}
		
		// Older saves lose their spinner list here and their mission info list below. Checks for 8
		// and 9 both clear missionInfoList, so any save older than 9 starts with none.
		if(playerConfiguration.versionCode<6){
			Debug.Log("playerConfiguration.versionCode<6");
			playerConfiguration.spinnerItemList=null;
		}
		
		if(playerConfiguration.versionCode<8){
			Debug.Log("playerConfiguration.versionCode<8");
			
			playerConfiguration.missionInfoList=null;
		}
		
		if(playerConfiguration.versionCode<9){
			Debug.Log("playerConfiguration.versionCode<9");
			
			playerConfiguration.missionInfoList=null;
		}
		// Saves older than 11 get their daily task check time set to "0", and checkTime runs again
		// so the daily task controller sees the reset value.
		if(playerConfiguration.versionCode<11){
			playerConfiguration.lastChekDailyTaskTime="0";
			checkTime();
		}
		
		// Stamps the bundled versionCode in memory so these migrations do not run again once the
		// configuration is saved.
		setNewVersion();
		
	}
	
	/// <summary>
	/// Unlike addGold, this does not call save, so the added cash stays in memory until some later
	/// save.
	/// </summary>
	public void addCash(int cash){
		playerConfiguration.resource+=new Resource(0,cash);
	}
	/// <summary>
	/// Grants three of each of seven consumables, the first glove and 40 gold. Each rewardItems
	/// call and the addGold call saves separately.
	/// </summary>
	public void addFirstPurchaseBonus(){
        rewardItems(GetInstance().weaponConfiguration.normalGrenade, 3);
        rewardItems(GetInstance().weaponConfiguration.highGrenade, 3);
        rewardItems(GetInstance().weaponConfiguration.burnGrenade, 3);
        rewardItems(GetInstance().weaponConfiguration.healthRecover, 3);
        rewardItems(GetInstance().weaponConfiguration.timeFreeze, 3);
        rewardItems(GetInstance().weaponConfiguration.headLargen, 3);
        rewardItems(GetInstance().weaponConfiguration.zombieAttractTarget, 3);
        rewardItems(GetInstance().weaponConfiguration.gloves[0], 1);

		addGold(40);
	}
	public void addGold(int gold){
		playerConfiguration.resource+=new Resource(gold,0);
		save();
	}
	/// <summary>
	/// The pack array is copied into an ArrayList, extended and copied back. No duplicate check is
	/// made here; rewardItems and buyItems call GetPackItem first and add an entry only when none
	/// exists.
	/// </summary>
	public void addPackItem(UserPack.PackItem item){
		ArrayList pack=new ArrayList(userPack.pack);
		pack.Add(item);
		userPack.pack=(UserPack.PackItem[])pack.ToArray(typeof(UserPack.PackItem));
		
		Debug.Log("addPackItem:"+userPack.pack.Length+" item:"+item.id);
		save();
	}
	
	public void addResource(Resource r){
		playerConfiguration.resource+=r;
		
		save();
	}
	
	/// <summary>
	/// Returns the first bulletproof with a matching id, or null when none matches.
	/// </summary>
	public WeaponConfiguration.BulletProof bulletProofWithId(string id){
		foreach(WeaponConfiguration.BulletProof bulletProof in weaponConfiguration.bulletProofs){
			if(bulletProof.id==id){
				return bulletProof;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns false without changing anything when the weapon is null or Resource.IsLess reports
	/// the balance short of the cost. The electric saw is refilled by adding buyAmmoCount to
	/// playerConfiguration.oil instead of calling addAmmo.
	/// </summary>
	public bool buyAmmo(UserWeapon weapon){
		if(weapon==null){return false;}
		Resource r=weapon.buyAmmoResource();
		
		Debug.Log("buyAmmo:"+r.cash+" "+playerConfiguration.resource.cash);
		if(Resource.IsLess(playerConfiguration.resource,r)){
			return false;
		}
		
		playerConfiguration.resource-=r;
		if(weapon.name!="electricSaw"){
			weapon.addAmmo();
		}else{
			playerConfiguration.oil+=weapon.buyAmmoCount;
		}
		GameSetting.GetInstance().save();
		return true;
	}
	
	/// <summary>
	/// Checks first only the currency the item is priced in, then checks the full price with
	/// Resource.IsLess. On success the price is deducted and a new pack entry is added through
	/// addPackItem, which saves.
	/// </summary>
	public bool buyCharacter(WeaponConfiguration.ShopItem item){
		if(item.resource.gold>0){
			if(playerConfiguration.resource.gold<item.resource.gold){
				return false;
			}
		}else if(item.resource.cash>0){
			if(playerConfiguration.resource.cash<item.resource.cash){
				return false;
			}
		}
		if(!Resource.IsLess(playerConfiguration.resource, item.resource)){
			playerConfiguration.resource-=item.resource;
			addPackItem(new UserPack.PackItem(item.id,1,0));
			ThirdPartUtil.CountlyEvent("BUY_ITEM",item.name,playerConfiguration.completeMissionsCount.ToString());
			return true;
		}else{
			return false;
		}
	}
	
	public bool buyItems(WeaponConfiguration.ShopItem item,int num){
		
		
		// The balance is checked against the full cost of num units. Always returns true once past
		// the check.
		if(item.resource.gold>0){
			Resource curResource=playerConfiguration.resource;
			if(curResource.gold<item.resource.gold*num){
				return false;
			}
		}else if(item.resource.cash>0){
			Resource curResource=playerConfiguration.resource;
			if(curResource.cash<item.resource.cash*num){
				return false;
			}
		}
		// The deduction happens before the pack lookup. A missing entry is appended with no count
		// set here, and only then raised by num, so the object inside the pack is the one that
		// receives the count.
		playerConfiguration.resource-=(item.resource*num);
		// refresh item system 
			UserPack.PackItem packItem = GetPackItem(item.id);
			if(packItem == null){
				packItem = new UserPack.PackItem() { id = item.id};
				addPackItem(packItem);
			}
			packItem.num += num;
			
        ThirdPartUtil.CountlyEvent("BUY_ITEM", item.name, playerConfiguration.completeMissionsCount.ToString());
			save();
			
        return true;
    }

    /// <summary>
    /// All three conditions must hold: vungleTimes of 5 or less, no real-money purchase yet, and
    /// more than 86,400 seconds since firstOpenDate, since ticks divided by 10,000,000 give
    /// seconds. For example, a first open 25 hours ago gives 90,000 seconds and passes.
    /// </summary>
    public bool canShowVungle() {
        bool ret;
        ret = playerConfiguration.vungleTimes <= 5 && !this.playerConfiguration.isRMBPlayer
            && (DateTime.Now.ToLocalTime().Ticks / 10000000 - this.firstOpenDate / 10000000 > 24*60*60);
        Debug.Log("canShowVungle:" + ret);
        return ret;
    }
	
	/// <summary>
	/// Collects weapons whose unlockLevel lies in the range oldLevel exclusive to newLevel
	/// inclusive, that are not already flagged new and not already in the pack. Their ids are
	/// appended to newWeapons and saved, and the first one is returned. For example, going from
	/// level 3 to 5 picks unlock levels 4 and 5.
	/// </summary>
	public UserWeapon checkNewWeapon(int oldLevel, int newLevel){
		if(newLevel<=oldLevel){
			return null;
		}
		List<UserWeapon> collect=new List<UserWeapon>();
		foreach(UserWeapon wp in weapons){
			if(wp.unlockLevel>oldLevel&&wp.unlockLevel<=newLevel){
				if(!isNewWeapon(wp) && GameSetting.GetInstance().getPackItemNum(wp.id) <=0){
					collect.Add(wp);
				}
			}
		}
		if(collect.Count>0){
			int size=0;
			if(playerConfiguration.newWeapons!=null){
				size=playerConfiguration.newWeapons.Length;
			}
			
			string[] newNewWeapons=new string[size+collect.Count];
			
			int count=0;
			if(playerConfiguration.newWeapons!=null){
				playerConfiguration.newWeapons.CopyTo(newNewWeapons,0);
				count=playerConfiguration.newWeapons.Length;
			}
			
			foreach(UserWeapon wp in collect){
				newNewWeapons[count++]=wp.id;
			}
			playerConfiguration.newWeapons=newNewWeapons;
			save();
			
			return collect[0];
		}else{
			return null;
		}
		
	}
	
    /// <summary>
    /// Dividing ticks by 10,000,000 and then by 60, 60 and 24 gives a whole day number, so a new
    /// local day or a used-up duration starts a new offer. The new offer lasts a random 60 to 119
    /// minutes, because Random.Range with ints excludes the maximum. It also restarts at index 0
    /// and sets needPopupSpecialOff. Nothing here calls save.
    /// </summary>
    public void checkSpecialOffTime() {
        if (playerConfiguration.completeMissionsCount >= specialOffShowedAfterMissionCount ) {        // check special off
            long prev = Int64.Parse(playerConfiguration.specialOffStartTime) / 10000000 / 60 / 60 / 24;
            long now = System.DateTime.Now.ToLocalTime().Ticks / 10000000 / 60 / 60 / 24;
            if (now > prev || playerConfiguration.specialOffDurationMin <= 0) {
                playerConfiguration.specialOffDurationMin = UnityEngine.Random.Range(60, 120);
                playerConfiguration.specialOffStartTime = System.DateTime.Now.ToLocalTime().Ticks.ToString();
                playerConfiguration.specialOffIndex = 0;

                needPopupSpecialOff = true;
            }
        }
    }

	/// <summary>
	/// Runs once per new local day, using the same day arithmetic as checkSpecialOffTime. It
	/// records the current time, caps freeShuffleCount at 99 and clears spinnerItemList.
	/// </summary>
	public void checkSpinnerTime(){
		long updateTime = Int64.Parse(playerConfiguration.lastUpdateSpinTime) / 10000000 / 60 / 60 / 24;
		long today = System.DateTime.Now.ToLocalTime().Ticks / 10000000 / 60 / 60 / 24;
		if(today>updateTime){
			Debug.Log("today:"+today);
			playerConfiguration.lastUpdateSpinTime=System.DateTime.Now.ToLocalTime().Ticks.ToString();
			if(playerConfiguration.freeShuffleCount > 99) {
				playerConfiguration.freeShuffleCount = 99;
			}
				playerConfiguration.spinnerItemList=null;
		}
	}

    /// <summary>
    /// The constructor calls this once, and again for saves older than versionCode 11.
    /// </summary>
    public void checkTime() {
        checkSpinnerTime();
        checkSpecialOffTime();
        checkVungleTime();
		dailyTaskController.checkTime();
    }

    /// <summary>
    /// Only resets the count on a new day. lastVungleTime is not changed here.
    /// </summary>
    public void checkVungleTime() {
        long lastVungleDay = Int64.Parse(playerConfiguration.lastVungleTime) / 10000000 / 60 / 60 / 24;
        long today = System.DateTime.Now.ToLocalTime().Ticks / 10000000 / 60 / 60 / 24;
        if (today > lastVungleDay) {
            playerConfiguration.vungleTimes = 0;
        }
    }
	
	/// <summary>
	/// Finds the mission by == in staticMissionContent.missions. A first completion sets its flag;
	/// a repeat adds to additionCompleteMissionCount. Any missionInfoList entries with that index
	/// are removed, working on a copied list so the array being looped over is not changed. The
	/// counters, the daily task record and save below run even when no mission matches.
	/// </summary>
	public void completeMission(StaticMissionContent.Mission mission){
		for(int i=0;i<staticMissionContent.missions.Length;i++){
			if(staticMissionContent.missions[i]==mission){
				
                curMissionIndex = i ;
				if(playerConfiguration.missionPrecess==null){
					playerConfiguration.missionPrecess=new bool[staticMissionContent.missions.Length];
				}
				if(!playerConfiguration.missionPrecess[i]){
					playerConfiguration.missionPrecess[i]=true;
				}else{
					playerConfiguration.additionCompleteMissionCount+=1;
				}
				if(GameSetting.GetInstance().playerConfiguration.missionInfoList==null){
					GameSetting.GetInstance().playerConfiguration.missionInfoList=new PlayerConfiguration.MissionInfo[0];
				}
				List< PlayerConfiguration.MissionInfo> collection=new List< PlayerConfiguration.MissionInfo>(GameSetting.GetInstance().playerConfiguration.missionInfoList);
				for(int j=0;j<GameSetting.GetInstance().playerConfiguration.missionInfoList.Length;j++){
					PlayerConfiguration.MissionInfo missionInfo=GameSetting.GetInstance().playerConfiguration.missionInfoList[j];
					if(missionInfo.index==i){
						collection.Remove(missionInfo);
					}
				}
				GameSetting.GetInstance().playerConfiguration.missionInfoList= collection.ToArray();

			}
		}
		
		completeMissionThisSession++;

		if(curWpName.Equals("MP5")){
			GameSetting.GetInstance().completecntbyMpFive++;
		}

        GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.COMPLETEMISSION);
		save();
	}
	
	/// <summary>
	/// Each matching type replaces its slot outright. An item of none of these types changes
	/// nothing but is still saved.
	/// </summary>
	public void equipCharacter(WeaponConfiguration.ShopItem item){
		if(item is WeaponConfiguration.BulletProof){
			playerConfiguration.bulletProof.itemId=item.id;
		}
		if(item is WeaponConfiguration.Glove){
			playerConfiguration.glove.itemId=item.id;
		}
		if(item is WeaponConfiguration.GoldenClip){
			playerConfiguration.goldenClip.itemId=item.id;
		}
		if(item is WeaponConfiguration.GoldenBullet){
			playerConfiguration.goldenBullet.itemId=item.id;
		}
		save();
	}
	
	/// <summary>
	/// Unlike the other equip methods, this does not call save.
	/// </summary>
	public void equipGrenade(WeaponConfiguration.ShopItem item){
		playerConfiguration.grenade.itemId=item.id;
	}
	
	/// <summary>
	/// An index past the slot array or an item already in that slot does nothing. Otherwise the
	/// item is cleared from any other slot, placed at index, and the slot's previous item is
	/// cleared from any other slot. For example, slots [A, B, empty] with B equipped at 0 become
	/// [B, empty, empty]. An empty item id just empties the slot.
	/// </summary>
	public void equipItem(WeaponConfiguration.ShopItem item,int index){
		if(index<playerConfiguration.itemSlots.Length){
			string orignalitemId=playerConfiguration.itemSlots[index].itemId;
			if(orignalitemId!=item.id){
				if(item.id.Length>0){
					for(int i=0;i<playerConfiguration.itemSlots.Length;i++){
						if(playerConfiguration.itemSlots[i].itemId==item.id){
							playerConfiguration.itemSlots[i].itemId=string.Empty;
						}
					}
				}
				playerConfiguration.itemSlots[index].itemId=item.id;
				
				if(orignalitemId!=null&&orignalitemId.Length>0){
					for(int i=0;i<playerConfiguration.itemSlots.Length;i++){
						if(playerConfiguration.itemSlots[i].itemId==orignalitemId){
							playerConfiguration.itemSlots[i].itemId=string.Empty;
						}
					}
				}
				save();
			}
		}
	}

    /// <summary>
    /// Created on first access and kept for the life of this instance.
    /// </summary>
    public LevelupAwardConfiguration levelupAwardConfiguration {
        get {
            if (_levelupAwardConfiguration == null) {
                _levelupAwardConfiguration = new LevelupAwardConfiguration();
            }
            return _levelupAwardConfiguration;
        }
    }
	
    /// <summary>
    /// The first call runs the full constructor, which reads PlayerPrefs and the bundled resources.
    /// </summary>
    public static GameSetting GetInstance() {
        if (mGameSetting == null) {
            mGameSetting = new GameSetting();
        }
        return mGameSetting;
    }
	
	/// <summary>
	/// Only the seven consumables are matched; any other id returns null.
	/// </summary>
	public WeaponConfiguration.ShopItem GetItemWithId(string id){
		if(id==weaponConfiguration.normalGrenade.id){
			return weaponConfiguration.normalGrenade;
		}
		if(id==weaponConfiguration.highGrenade.id){
			return weaponConfiguration.highGrenade;
		}
		if(id==weaponConfiguration.burnGrenade.id){
			return weaponConfiguration.burnGrenade;
		}
		if(id==weaponConfiguration.healthRecover.id){
			return weaponConfiguration.healthRecover;
		}
		if(id==weaponConfiguration.headLargen.id){
			return weaponConfiguration.headLargen;
		}
		if(id==weaponConfiguration.timeFreeze.id){
			return weaponConfiguration.timeFreeze;
		}
		if(id==weaponConfiguration.zombieAttractTarget.id){
			return weaponConfiguration.zombieAttractTarget;
		}
		return null;
	}

	/// <summary>
	/// Returns the first entry with the id, or null; rewardItems and buyItems use the null to
	/// decide whether to append an entry.
	/// </summary>
	public UserPack.PackItem GetPackItem(string id){
		foreach(UserPack.PackItem item in userPack.pack){
			if(item.id==id){
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns 0 when the id is not in the pack.
	/// </summary>
	public int getPackItemNum(string id){
		
		foreach(UserPack.PackItem item in userPack.pack){
			if(item.id==id){
				return item.num;
			}
		}
		return 0;
	}

	public WeaponConfiguration.Glove gloveWithId(string id){
		foreach(WeaponConfiguration.Glove glove in weaponConfiguration.gloves){
			if(glove.id==id){
				return glove;
			}
		}
		return null;
	}
	
	public bool hasNewWeapon(){
		return playerConfiguration.newWeapons!=null&&playerConfiguration.newWeapons.Length>0;
	}
	
	/// <summary>
	/// Linear scan of the saved newWeapons ids; a null list counts as no new weapons.
	/// </summary>
	public bool isNewWeapon(UserWeapon weapon){
		if(playerConfiguration.newWeapons!=null){
			for(int i=0; i<playerConfiguration.newWeapons.Length; i++){
				if(weapon.id==playerConfiguration.newWeapons[i]){
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// When several payments share a sku, the last one in the list is used. purchaseResource
	/// already saves, so the save below writes the same state again.
	/// </summary>
	public void OnPaySuccess(string sku) {
		WeaponConfiguration.Payment curPaytype = null ;
		foreach(WeaponConfiguration.Payment payment in GameSetting.GetInstance().weaponConfiguration.payments){
			
			if(sku==payment.sku){
				curPaytype = payment ;
			}
		}

		Resource paymentResouce=curPaytype.resource;
		GameSetting.GetInstance().purchaseResource(paymentResouce);
		
		GameSetting.GetInstance().save();
	}
	
	/// <summary>
	/// The bonus check runs before isRMBPlayer is set, so addFirstPurchaseBonus is granted only on
	/// the first real-money purchase.
	/// </summary>
	public void purchaseResource(Resource r){
		if(!playerConfiguration.isRMBPlayer){
			addFirstPurchaseBonus();
		}
		
		playerConfiguration.isRMBPlayer=true;
		playerConfiguration.resource+=r;
		save();
	}
	
	public void purchaseSingleResource(Resource _res){
		
		playerConfiguration.resource+=_res;
		save();
	}
	
	public void purchaseOther(){
		if(!playerConfiguration.isRMBPlayer){
			addFirstPurchaseBonus();
		}
		
		playerConfiguration.isRMBPlayer=true;
		save();
	}
	
	/// <summary>
	/// Rebuilds the shared instance from PlayerPrefs. References to the old instance held elsewhere
	/// keep the old state.
	/// </summary>
	public void refreshGameSetting(){
		mGameSetting=new GameSetting();
	}
	
	/// <summary>
	/// DeleteAll clears every PlayerPrefs key, including firstOpenDate, isNotification and the
	/// mission count. Both bundled files are then written back under their keys and parsed into
	/// playerConfiguration and userPack.
	/// </summary>
	public void reset(){
		Debug.LogError("RESET");
		
		PlayerPrefs.DeleteAll();
		
		string playerConfigurationString;
		
		
		TextAsset playerConfigurationText=Resources.Load(RES_TEXT_PLAYER, typeof(TextAsset)) as TextAsset;
		if(playerConfigurationText==null){
			Debug.LogError("weapon configuration not exists");
		}
		playerConfigurationString=playerConfigurationText.text;
		PlayerPrefs.SetString(PlayerConfigurationKey, playerConfigurationString);
		
		JsonReader playerConfigurationReader=new JsonReader(playerConfigurationString);
		playerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(playerConfigurationReader);
		playerConfiguration.resource=new Resource((playerConfiguration.gold+1)/4,(playerConfiguration.cash+1)/4);
		
		TextAsset userPackText=Resources.Load(RES_TEXT_PACK, typeof(TextAsset)) as TextAsset;
		if(userPackText==null){
			Debug.LogError("pack not exists");
		}
		string userPackString=userPackText.text;
		PlayerPrefs.SetString(UserPackKey, userPackString);
		
		JsonReader packReader=new JsonReader(userPackString);
		userPack = JsonMapper.ToObject<UserPack>(packReader);
	}
	
	/// <summary>
	/// The cash and gold set here are live amounts, and save writes them in the stored form.
	/// versionCode is taken from the bundled file so the later migrations are skipped.
	/// missionPrecess must have at least two entries.
	/// </summary>
	public void reset15(){
		
		playerConfiguration.leftWeapon.itemId="20001";
		playerConfiguration.grenade.itemId=string.Empty;
		playerConfiguration.itemSlots[0].itemId=string.Empty;
		
		// For example, save later stores this gold as 180*4-1 = 719.
		playerConfiguration.cash=400;
		playerConfiguration.gold=INIT_GOLD;
		
        playerConfiguration.tutorialsState = 15;
		playerConfiguration.missionPrecess[0]=false;
		playerConfiguration.missionPrecess[1]=false;
		
		playerConfiguration.resource=new Resource(playerConfiguration.gold,playerConfiguration.cash);
		
		
		TextAsset playerConfigurationText=Resources.Load(RES_TEXT_PLAYER, typeof(TextAsset)) as TextAsset;
		if(playerConfigurationText==null){
			Debug.LogError("weapon configuration not exists");
		}
		
		JsonReader playerConfigurationReader=new JsonReader(playerConfigurationText.text);
		PlayerConfiguration playerConfigurationNew = JsonMapper.ToObject<PlayerConfiguration>(playerConfigurationReader);
		
		playerConfiguration.versionCode=playerConfigurationNew.versionCode;
		
		// The pack is written to PlayerPrefs here, while the changed playerConfiguration is stored
		// only by a later save.
		TextAsset userPackText=Resources.Load(RES_TEXT_PACK15, typeof(TextAsset)) as TextAsset;
		if(userPackText==null){
			Debug.LogError("pack not exists");
		}
		string userPackString=userPackText.text;
		PlayerPrefs.SetString(UserPackKey, userPackString);
		
		JsonReader packReader=new JsonReader(userPackString);
		userPack = JsonMapper.ToObject<UserPack>(packReader);
	}


    /// <summary>
    /// Same as reset15 but keeps mission 0 complete, gives 3464 cash and uses pack28.
    /// </summary>
    public void reset28() {

        playerConfiguration.leftWeapon.itemId = "20001";
        playerConfiguration.grenade.itemId = string.Empty;
        playerConfiguration.itemSlots[0].itemId = string.Empty;

        // save stores this cash as 3464*4-1 = 13855.
        playerConfiguration.cash = 3464;
        playerConfiguration.gold = INIT_GOLD;
        playerConfiguration.tutorialsState = 28;
        
        playerConfiguration.missionPrecess[0] = true ;
        playerConfiguration.missionPrecess[1] = false ;

        playerConfiguration.resource = new Resource(playerConfiguration.gold, playerConfiguration.cash);


        TextAsset playerConfigurationText = Resources.Load(RES_TEXT_PLAYER, typeof(TextAsset)) as TextAsset;
        if (playerConfigurationText == null) {
            Debug.LogError("weapon configuration not exists");
        }

        JsonReader playerConfigurationReader = new JsonReader(playerConfigurationText.text);
        PlayerConfiguration playerConfigurationNew = JsonMapper.ToObject<PlayerConfiguration>(playerConfigurationReader);

        playerConfiguration.versionCode = playerConfigurationNew.versionCode;

        TextAsset userPackText = Resources.Load(RES_TEXT_PACK28, typeof(TextAsset)) as TextAsset;
        if (userPackText == null) {
            Debug.LogError("pack not exists");
        }
        string userPackString = userPackText.text;
        PlayerPrefs.SetString(UserPackKey, userPackString);

        JsonReader packReader = new JsonReader(userPackString);
        userPack = JsonMapper.ToObject<UserPack>(packReader);
    }

	/// <summary>
	/// A missing entry is created with only its id and appended through addPackItem, which saves.
	/// The count is then raised and saved again.
	/// </summary>
	public void rewardItems(WeaponConfiguration.ShopItem item,int num){
		
		UserPack.PackItem packItem = GetPackItem(item.id);
		if(packItem == null){
			packItem = new UserPack.PackItem() { id = item.id};
			addPackItem(packItem);
		}
		packItem.num += num;
		save();
	}


	/// <summary>
	/// The null checks let save run before either object is loaded. Only here are the gold and cash
	/// fields refreshed from resource. For example, live gold 180 is written as 180*4-1 = 719, so
	/// code reading those fields between saves sees an older value. PlayerPrefs.Save then flushes
	/// everything to disk.
	/// </summary>
	public void save(){
		if(userPack!=null){
			string userPackString=JsonMapper.ToJson(userPack);
			PlayerPrefs.SetString(UserPackKey, userPackString);
			
			Debug.Log("userPackString:"+userPackString);
		}
		
		if(playerConfiguration!=null){
			playerConfiguration.gold=playerConfiguration.resource.gold*4-1;
			playerConfiguration.cash=playerConfiguration.resource.cash*4-1;
			
			string playerConfigurationString=JsonMapper.ToJson(playerConfiguration);
			
			PlayerPrefs.SetString(PlayerConfigurationKey, playerConfigurationString);
			
			Debug.Log("playerConfigurationString:"+playerConfigurationString);
			Debug.Log("SAVE IN KEY:"+PlayerPrefs.GetString(PlayerConfigurationKey));
		}
		PlayerPrefs.SetInt(TAG_MISSION_COMPLETE_CNT,completeMissionThisSession);
        PlayerPrefs.Save();
	}
	
	
	/// <summary>
	/// Copies the bundled file's versionCode into the current configuration without calling save.
	/// </summary>
	private void setNewVersion(){
		//get current player config from resource
		TextAsset playerConfigurationText=Resources.Load(RES_TEXT_PLAYER, typeof(TextAsset)) as TextAsset;
		if(playerConfigurationText==null){
			Debug.LogError("player configuration not exists");
		}
		JsonReader newPlayConfigReader=new JsonReader(playerConfigurationText.text);
		PlayerConfiguration newPlayersConfiguration = JsonMapper.ToObject<PlayerConfiguration>(newPlayConfigReader);
		
		playerConfiguration.versionCode=newPlayersConfiguration.versionCode;
		
	}
	
	/// <summary>
	/// List.Remove drops only the first matching id. A null list leaves everything unchanged and
	/// does not save.
	/// </summary>
	public void setNotNewWeapon(UserWeapon weapon){
		if(playerConfiguration.newWeapons!=null){
			
			List<string> collection=new List<string>(playerConfiguration.newWeapons);
			collection.Remove(weapon.id);
			
			playerConfiguration.newWeapons=collection.ToArray();
			
			save();
		}
	}

	/// <summary>
	/// Unlike equipCharacter, this fills a slot only when its item id is null or empty, so an item
	/// already equipped is kept. It saves in every case.
	/// </summary>
	public void tryEquipCharacter(WeaponConfiguration.ShopItem item){
		if(item is WeaponConfiguration.BulletProof){
			if(playerConfiguration.bulletProof.itemId==null||playerConfiguration.bulletProof.itemId.Length<=0){
				playerConfiguration.bulletProof.itemId=item.id;
			}
		}
		if(item is WeaponConfiguration.Glove){
			if(playerConfiguration.glove.itemId==null||playerConfiguration.glove.itemId.Length<=0){
				playerConfiguration.glove.itemId=item.id;
			}
		}
		if(item is WeaponConfiguration.GoldenClip){
			if(playerConfiguration.goldenClip.itemId==null||playerConfiguration.goldenClip.itemId.Length<=0){
				playerConfiguration.goldenClip.itemId=item.id;
			}
		}
		if(item is WeaponConfiguration.GoldenBullet){
			if(playerConfiguration.goldenBullet.itemId==null||playerConfiguration.goldenBullet.itemId.Length<=0){
				playerConfiguration.goldenBullet.itemId=item.id;
			}
		}
		save();
	}
	
	/// <summary>
	/// Returns false without changes when the balance is short. Otherwise it deducts the slot price
	/// and marks the slot unlocked. Unlocking the rightWeapon slot, matched by reference, also sets
	/// shouldShowSwitchBtnHelper.
	/// </summary>
	public bool unlockSlot(PlayerConfiguration.EquipSlot slot){
		if(Resource.IsLess(playerConfiguration.resource,slot.resource)){
			return false;
		}
		playerConfiguration.resource-=slot.resource;
		
		slot.unlockState=1;
		
		if(slot==playerConfiguration.rightWeapon){
			playerConfiguration.shouldShowSwitchBtnHelper=true;
		}
		save();
		ThirdPartUtil.CountlyEvent("UNLOCK_SLOT");
		return true;
	}
	
	/// <summary>
	/// Unlocks without any price check or deduction and always returns true.
	/// </summary>
	public bool unlockSlotForCommendWp(PlayerConfiguration.EquipSlot slot){
		

		slot.unlockState=1;
		
		save();
		return true;
	}

	/// <summary>
	/// Returns the first weapon with a matching id, or null.
	/// </summary>
	public UserWeapon weaponWithId(string id){
		foreach(UserWeapon weapon in weapons){
			if(weapon.id==id){
				return weapon;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first weapon with a matching name, or null.
	/// </summary>
	public UserWeapon weaponWithName(string name){
		foreach(UserWeapon weapon in weapons){
			if(weapon.name==name){
				return weapon;
			}
		}
		return null;
	}

	public bool isCutOff {
		get {
			return false;
		}
	}
	
	/// <summary>
	/// Kept directly in PlayerPrefs as 1 or 0 rather than in playerConfiguration. A missing key
	/// reads as 0, so the default is false.
	/// </summary>
	public bool isNotification{
		get {
			return PlayerPrefs.GetInt("isNotification")==1;
		}
		set{
			PlayerPrefs.SetInt("isNotification",value?1:0);
		}
	}
	
	/// <summary>
	/// The constructor rollbacks stop at 47, so a state of exactly 48 is neither rolled back nor
	/// counted as finished.
	/// </summary>
	public bool isTutorialsOver{
		get {
            return playerConfiguration.tutorialsState > 48;
		}
	}
	
	/// <summary>
	/// A weapon in neither slot replaces the main one. The current second weapon swaps places with
	/// the main one; for example, main A and second B with main set to B gives main B and second A.
	/// Both slot item ids are then rewritten and saved, even when nothing changed.
	/// </summary>
	public UserWeapon mainWeapon{
		set {
			if(value!=_mainWeapon&&value!=_secondWeapon){
				_mainWeapon=value;
			}
			if(value==_secondWeapon){
				_secondWeapon=_mainWeapon;
				
				_mainWeapon=value;
			}
			if(_mainWeapon!=null){
				playerConfiguration.leftWeapon.itemId=_mainWeapon.id;
			}
			if(_secondWeapon!=null){
				playerConfiguration.rightWeapon.itemId=_secondWeapon.id;
			}
			save();
		}
		get {
			return _mainWeapon;
		}
	}
	
	/// <summary>
	/// Mirror of mainWeapon: a weapon in neither slot replaces the second one, and the current main
	/// weapon swaps places with it before both ids are saved.
	/// </summary>
	public UserWeapon secondWeapon{
		set {
			if(value!=_mainWeapon&&value!=_secondWeapon){
				_secondWeapon=value;
			}
			if(value==_mainWeapon){
				_mainWeapon=_secondWeapon;
				
				_secondWeapon=value;
			}
			
			if(_mainWeapon!=null){
				playerConfiguration.leftWeapon.itemId=_mainWeapon.id;
			}
			if(_secondWeapon!=null){
				playerConfiguration.rightWeapon.itemId=_secondWeapon.id;
			}
			save();
		}
		get {
			return _secondWeapon;
		}
	}
}
