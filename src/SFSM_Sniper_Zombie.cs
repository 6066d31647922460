using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one story mission: its states start their events one after another. A Bunker mission is won
/// at sumZombie kills, a KillAll one when all events are done (within missionTime if set).
/// </summary>
public class SFSM_Sniper_Zombie : MonoBehaviour {
	public enum StoryType {
		Bunker,
		KillAll
	}

	public enum StoryEnemyType {
		Player,
		Protect,
		NoShotZombie
	}

	/// <summary>
	/// One stage: deltaTime after the last one it introduces its new zombie types, if any (the
	/// mission waits until continueMission), then starts its events.
	/// </summary>
	[System.Serializable]
	public class State {
		public float deltaTime;
		public string[] newZombies;
		public List<GameObject> eventList = new List<GameObject>();
	}

	public StoryType storyType;
	public StoryEnemyType enemyType;
	public State[] states;
	public int sumZombie;
	public float missionTime;
	public bool isOver = false;
	public int killZombieNum;
	public int headShotsNum;
	public int exp;
	public float startTime;

	private PlayerPropsManager playerPropsManager;
	private SnipUIManager snipUIManager;
	private bool isStarted;
	private bool waitingForContinue;
	private int killStreak;
	private float lastCheckKillStreakTime;
	private int shownTime = -1;

	/// <summary>
	/// Waits a frame so that the HUD has set itself up before it is told the mission's type.
	/// </summary>
	IEnumerator Start(){
		playerPropsManager = GameObject.Find("!!!FPS Player Main").GetComponent<PlayerPropsManager>();
		snipUIManager = playerPropsManager.snipUIManager;
		yield return null;
		snipUIManager.setStoryType(storyType, enemyType);
		// The item slots depend on the enemy type (no medkit in a protect mission).
		snipUIManager.updateData();
		if(storyType == StoryType.Bunker){
			snipUIManager.OnUpdateKillNum(0, sumZombie);
		}
		startTime = Time.time;
		isStarted = true;
		foreach(State state in states){
			yield return new WaitForSeconds(state.deltaTime);
			if(state.newZombies != null && state.newZombies.Length > 0){
				waitingForContinue = true;
				snipUIManager.ShowNewZombieTypeController(state.newZombies);
				while(waitingForContinue){
					yield return null;
				}
			}
			foreach(GameObject go in state.eventList){
				go.SetActive(true);
				SZEvent ev = go.GetComponent<SZEvent>();
				ev.mission = gameObject;
				ev.activeSZEvent();
			}
			while(!state.eventList.TrueForAll(e => e.GetComponent<SZEvent>().isDone)){
				yield return null;
			}
		}
		if(storyType == StoryType.KillAll){
			finish(true);
		}
	}

	/// <summary>
	/// A KillAll mission with a missionTime shows the seconds left and is lost when they run out.
	/// </summary>
	void Update(){
		if(!isStarted || isOver || storyType != StoryType.KillAll || missionTime <= 0){
			return;
		}
		float left = missionTime - (Time.time - startTime);
		if((int)left != shownTime){
			shownTime = (int)left;
			snipUIManager.OnUpdateTime(left);
		}
		if(left <= 0){
			finish(false);
		}
	}

	public void continueMission(){
		waitingForContinue = false;
	}

	public void addCash(int cash){
		GameSetting.GetInstance().addCash(cash);
	}

	/// <summary>
	/// Negative amounts count as 0, yet the headshot is still counted.
	/// </summary>
	public void addHeadShot(int cash){
		if(cash <= 0){
			cash = 0;
		}
		headShotsNum++;
		GameSetting.GetInstance().addCash(cash);
		GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.HEADSHOT);
		snipUIManager.ShowHeadShot(cash);
	}

	/// <summary>
	/// Kills less than 5 seconds apart extend the streak, and every tenth streak kill pays cash equal
	/// to the streak; a Bunker mission is won at sumZombie kills.
	/// </summary>
	public void addKills(int sexp){
		killZombieNum++;
		exp += sexp;
		if(Time.time - lastCheckKillStreakTime < 5.0f){
			killStreak++;
		}else{
			killStreak = 1;
		}
		lastCheckKillStreakTime = Time.time;
		if(killStreak % 10 == 0){
			addCash(killStreak);
		}
		snipUIManager.OnUpdateKillStreak(killStreak);
		GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.KILL_ZOMBIE);
		if(storyType == StoryType.Bunker && !isOver){
			snipUIManager.OnUpdateKillNum(killZombieNum, sumZombie);
			if(killZombieNum >= sumZombie){
				finish(true);
			}
		}
	}

	public void OnMissionFailed(){
		finish(false);
	}

	/// <summary>
	/// Ends the mission once: saves its counts to the player and loads the menu 3.5 seconds later.
	/// </summary>
	private void finish(bool success){
		if(isOver){
			return;
		}
		isOver = true;
		StopAllCoroutines();
		GameSetting setting = GameSetting.GetInstance();
		PlayerConfiguration player = setting.playerConfiguration;
		player.killZombieCount += killZombieNum;
		player.shootHeadCount += headShotsNum;
		player.experience += exp;
		playerPropsManager.lockUserBehaviour = true;
		snipUIManager.setTouchDisable();
		if(success){
			StaticMissionContent.Mission[] missions = setting.staticMissionContent.missions;
			int index = System.Array.IndexOf(missions, GameSetting.nextMission);
			if(index >= 0 && !player.missionPrecess[index]){
				player.completeMissionsCount++;
			}
			setting.completeMission(GameSetting.nextMission);
			if(index >= 0 && index + 1 < missions.Length){
				GameSetting.nextMission = missions[index + 1];
			}
			snipUIManager.ShowSuccessSignObject();
		}else{
			player.deaths += 1;
			snipUIManager.ShowFailedSignObject();
			playerPropsManager.GetComponentInChildren<FPSPlayer>().ShowFailEffect();
		}
		playerPropsManager.OnGameExit();
		StartCoroutine(loadMenuDelay(3.5f));
	}

	IEnumerator loadMenuDelay(float time){
		yield return new WaitForSeconds(time);
		Time.timeScale = 1f;
		LevelController.GetInstance().loadLevelWithClearAndLoadingScen("GamePanel");
	}
}
