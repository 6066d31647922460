/// <summary>
/// The saved player: settings, progress, equipment slots and counters.
/// </summary>
public class PlayerConfiguration {
	
	/// <summary>
	/// One equipment place: the item in it, whether it is unlocked (1) and its unlock price.
	/// </summary>
	public class EquipSlot {
		public string itemId=string.Empty;
		public int unlockState;
		public Resource resource;
	}
	
	/// <summary>
	/// Progress kept for a mission not yet completed.
	/// </summary>
	public class MissionInfo {
		public int index;
	}
	
	public int versionCode;
	public int tutorialsState;
	
	// gold and cash hold the saved form value*4-1; resource holds the live amounts.
	public int gold;
	public int cash;
	public Resource resource;
	public bool isRMBPlayer;
	
	public int experience;
	public int completeMissionsCount;
	public int additionCompleteMissionCount;
	public bool[] missionPrecess;
	public MissionInfo[] missionInfoList;
	
	public EquipSlot leftWeapon;
	public EquipSlot rightWeapon;
	public EquipSlot grenade;
	public EquipSlot bulletProof;
	public EquipSlot glove;
	public EquipSlot goldenClip;
	public EquipSlot goldenBullet;
	public EquipSlot[] itemSlots;
	public string[] newWeapons;
	public float oil;
	
	public bool isSoundOn=true;
	public bool isMusicOn=true;
	public bool isLeftHandAim;
	public double sensitivity=0.5;
	public bool shouldShowSwitchBtnHelper;
	public bool isNotNewToScopeMode;
	public int luckOfAmmoNotifyShowedTimes;
	
	public int killZombieCount;
	public int shootHeadCount;
	public int deaths;
	public int endlessSniperWeaponIndex;
	public int maxEndlessSniperWave;
	
	// Times are DateTime ticks as strings; "0" means never.
	public string lastUpdateSpinTime="0";
	public int freeShuffleCount;
	public string[] spinnerItemList;
	public string specialOffStartTime="0";
	public int specialOffDurationMin;
	public int specialOffIndex;
	public string lastSpecialOffBuyTime="0";
	public string lastVungleTime="0";
	public int vungleTimes;
	public string lastChekDailyTaskTime="0";
	// Today's count for each DailyTaskController.Type.
	public int[] dailyTaskRecords;
	
	/// <summary>
	/// Experience a player needs for level: level L to L+1 takes 100*L, so level 2 needs 100,
	/// level 3 300, level 4 600.
	/// </summary>
	public static int LevelExperience(int level){
		return 50*level*(level-1);
	}
	
	public int GetLevel(){
		int level=1;
		while(experience>=LevelExperience(level+1)){
			level++;
		}
		return level;
	}
	
	/// <summary>
	/// How far the experience is into the current level, from 0 to 1.
	/// </summary>
	public float GetLevelRate(){
		int level=GetLevel();
		int start=LevelExperience(level);
		return (float)(experience-start)/(LevelExperience(level+1)-start);
	}
}
