/*
 * Runs an endless sniper game as a wave loop and keeps its score. Start builds the zombie profile
 * and starts OnChangeNextState, which advances the wave and scales zombie strength and type mix
 * with it. It then shuffles the state's generator objects and activates as many as the wave
 * allows, giving each OnEventDone as its callback. When every active generator reports done,
 * OnEventDone removes attract targets and starts the next wave. Kills, shots, headshots and cash
 * gathered through the add methods are packed into a MissionReward by whichever of OnExit or
 * OnMissionFailed runs first, then passed to the score level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
public class EndlessSniperSFSM : MonoBehaviour {
     [System.Serializable]
    public class State
    {
        public double deltaTime;
        public bool warningFrontWord;
        public bool warningAfterWord;
        public List<GameObject> eventList = new List<GameObject>();
    }
     public bool test;
     public EndlessZombieProfile endlessZombieProfile;
     public EndlessSniperSFSM.State state;
     public int killZombieNum;
     public int headShotsNum;
     public int totalShotsNum;
     public int cashRewards;
     public int headshotCashRewards;
     public int exp;
     public int sumZombie;

     public float startTime;
    
     /// <summary>
     /// Time of the previous kill, used to decide whether the next kill extends the streak.
     /// </summary>
     private float lastCheckKillStreakTime;
     /// <summary>
     /// Milestone experience and resources, summed each time a new best multiple-of-5 wave is
     /// reached and added to the final reward.
     /// </summary>
     private int bestExp;
     private bool isWin;
     private int wave = 0;
     /// <summary>
     /// Set by the first of OnExit or OnMissionFailed so the reward is built and the score level
     /// loaded once.
     /// </summary>
     public bool isOver=false;
     private EndlessSniperController endlessSniperController;
     /// <summary>
     /// Enemies planned and killed in the current wave; their difference is the remaining count
     /// shown in the UI.
     /// </summary>
     private int currentWaveSum = 0;
     private int currentWaveKill = 0;
     private Resource bestWaveResource;
     private int killStreak = 0;
     public void addCash(int cash)
     {
         this.cashRewards += cash;
         GameSetting.GetInstance().addCash(cash);
     }
     /// <summary>
     /// Negative amounts count as zero. Headshot cash goes straight to GameSetting and into
     /// headshotCashRewards rather than cashRewards, so the reward reports it separately.
     /// </summary>
     public void addHeadShot(int cash)
     {
         if (cash <= 0)
         {
             cash = 0;
         }
         headShotsNum++;
         headshotCashRewards += cash;
         GameSetting.GetInstance().addCash(cash);
         GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.HEADSHOT);
     }


     public void addKills(int sexp)
     {
         killZombieNum++;
         currentWaveKill++;
         endlessSniperController.endlessSniperUIManager.OnUpdateKillNum(currentWaveSum - currentWaveKill,currentWaveSum);
         // Kills less than 5 seconds apart extend the streak and a longer gap restarts it at 1;
         // every tenth kill of a streak pays cash equal to its length, e.g. 10 at the tenth kill
         // and 20 at the twentieth.
         if (Time.time - lastCheckKillStreakTime < 5.0f)
         {
             killStreak++;
         }
         else
         {
             killStreak = 1;
         }
         if (killStreak % 10 == 0)
         {
             addCash(killStreak);
         }
         lastCheckKillStreakTime = Time.time;
         GameSetting.GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.KILL_ZOMBIE);
     }
     public void addShot()
     {
         totalShotsNum++;
     }
    // Use this for initialization
	void Start () {
        // The profile starts with wave-0 rates (attack 0.5, HP 3) and is refreshed by each
        // OnChangeNextState; the controller is looked up before the coroutine starts because the
        // first wave already calls it.
        bestWaveResource = new Resource(0, 0);
        this.endlessZombieProfile = new global::EndlessZombieProfile();
        endlessZombieProfile.attack_Rate = this.attack_Rate;
        endlessZombieProfile.hp_rate = this.hp_rate;
        this.startTime = Time.time;
        endlessSniperController = GameObject.Find("EndlessSniperController").GetComponent<EndlessSniperController>();
        StartCoroutine(OnChangeNextState());
	}
	
	// Update is called once per frame
	void Update () {
        if (test)
        {
            test = false;
        }
	}
    /// <summary>
    /// Generators to activate: up to wave 10 it is wave/2+1 (wave 1 gives 1, wave 10 gives 6);
    /// above that it is wave/10+6 capped at 12 (wave 11 gives 7, wave 60 on gives 12).
    /// OnChangeNextState also limits it to the list size.
    /// </summary>
    public int activeZombieGeneratorNum
    {
        get
        {
            if (wave <= 10)
            {
                return wave / 2 + 1;
            }
            return Mathf.Min(wave / 10 + 6, 12);
        }
    }
    /// <summary>
    /// Grows linearly: 0.5 at wave 0, 1.0 at wave 25.
    /// </summary>
    public float attack_Rate
    {
        get
        {
            return wave / 50.0f + 0.5f;
        }
    }
    /// <summary>
    /// Grows with wave to the power 1.9: wave 10 gives about 79.4/30+3, roughly 5.65.
    /// </summary>
    public float hp_rate
    {
        get
        {
            return Mathf.Pow(wave, 1.9f) / 30.0f + 3;
        }
    }

    /// <summary>
    /// Relative weights of the four zombie tiers. Tier 1 is fixed, so higher tiers become likelier
    /// as waves rise: at wave 100 the weights are 1, 0.5, 0.2 and 0.1, giving tier 1 a chance of
    /// 1/1.8, about 56%.
    /// </summary>
    public float t1Rate
    {
        get
        {
            return 1.0f;
        }
    }
    public float t2Rate
    {
        get
        {
            return wave / 200.0f ;
        }
    }
    public float t3Rate
    {
        get
        {
            return wave / 500.0f ;
        }
    }
    public float t4Rate
    {
        get
        {
            return wave / 1000.0f ;
        }
    }
    /// <summary>
    /// Experience for the wave reached, three per wave.
    /// </summary>
    public int waveExp
    {
        get
        {

            return wave * 3;
        }
    }
    public Resource waveResource
    {
        get
        {
            return GetResourceWithWave(wave);
        }
    }



    
    /// <summary>
    /// Milestone formulas, also used by the menu preview so both show the same values.
    /// </summary>
    public static int fWaveExp(int w)
    {
        return w ;
    }
    public static Resource fWaveResource(int w)
    {
        // Both arguments use integer division by 5, and the power is truncated before the
        // multiply: w 20 gives 4 and (int)8*500 = 4000, w 15 gives 3 and (int)5.196*500 = 2500.
        return new Resource(w/5 ,(int)Mathf.Pow(w / 5, 1.5f)*500 );
    }



    public static Resource GetResourceWithWave(int wave)
    {
        int n = wave ;
        // Truncation also comes before the multiply here: wave 10 gives (int)31.62*5 = 155 as the
        // second argument, with 0 as the first.
        return new Resource(0, (int)Mathf.Pow(n,1.5f)*5);
    }
    public float zombieDeltaTime
    {
        get
        {
            // Passed to each generator as its deltaTime; it is 9.9 at wave 1, falls by 0.1 per
            // wave, and is held at 0.001 from wave 100 on so it stays positive.
            return  Mathf.Max((100 - wave) / 10.0f, 0.001f);
        }
    }
    public int zombieNum
    {
        get
        {
            return 1;
        }
    }
    /// <summary>
    /// Waits, lets the controller exit the game, then loads the score level with the reward already
    /// in transmitObject.
    /// </summary>
    IEnumerator LoadScoreLevelDelay(float time)
    {
        yield return new WaitForSeconds(time);
        endlessSniperController.OnGameExit();
        LevelController.GetInstance().loadLevelWithClearStack("endlessSniperScore");
    }
   
     
    /// <summary>
    /// Ends the run at once; it matches OnMissionFailed except for the delay before the score level
    /// loads (0 against 3.5 seconds). Both add kills, one death and headshots to the player totals.
    /// </summary>
    public void OnExit()
    {
        if (endlessSniperController != null && !isOver)
        {
            GameSetting.GetInstance().playerConfiguration.killZombieCount += killZombieNum;
            GameSetting.GetInstance().playerConfiguration.deaths += 1;
            GameSetting.GetInstance().playerConfiguration.shootHeadCount += headShotsNum;

            MissionReward mr = new MissionReward();
            mr.lostHP = endlessSniperController.getDamageReceiveRate();
            mr.resource.gold = 0;
            mr.resource.cash = cashRewards;
            mr.headshots = headShotsNum;
            mr.kills = killZombieNum;
            mr.headshots = headShotsNum;
            // Experience is the current wave's value plus milestone experience: reaching wave 12
            // with new bests at 5 and 10 gives 36 + 15 = 51.
            mr.exp = waveExp + bestExp;
            mr.time = (int)(Time.time - startTime);
            mr.headshotCash = headshotCashRewards;
            mr.wave = wave;
            mr.endlessResource = waveResource + bestWaveResource;
            isOver = true;
            endlessSniperController.ShowFailEffect();
            LevelController.GetInstance().transmitObject = mr;
            StartCoroutine(LoadScoreLevelDelay(0));
        }
    }
     public void OnMissionFailed()
     {
         if (endlessSniperController != null && !isOver)
         {
             GameSetting.GetInstance().playerConfiguration.killZombieCount += killZombieNum;
             GameSetting.GetInstance().playerConfiguration.deaths += 1;
             GameSetting.GetInstance().playerConfiguration.shootHeadCount += headShotsNum;

             MissionReward mr = new MissionReward();
             mr.lostHP = endlessSniperController.getDamageReceiveRate();
             mr.resource.gold = 0;
             mr.resource.cash = cashRewards;
             mr.headshots = headShotsNum;
             mr.kills = killZombieNum;
             mr.headshots = headShotsNum;
             mr.exp = waveExp + bestExp;
             mr.time = (int)(Time.time - startTime);
             mr.headshotCash = headshotCashRewards;
             mr.wave = wave;
             mr.endlessResource = waveResource + bestWaveResource;
             isOver = true;
             endlessSniperController.ShowFailEffect();
             LevelController.GetInstance().transmitObject = mr;
             StartCoroutine(LoadScoreLevelDelay(3.5f));
         }
    }
    

    

    public IEnumerator OnChangeNextState()
    {
        // wave starts at 0, so the first call begins wave 1.
        wave++;
        // A milestone is paid only for multiples of 5 above the stored best; the 1-second pause
        // comes before the record is saved and the reward shown.
        if (wave % 5 == 0 && wave > GameSetting.GetInstance().playerConfiguration.maxEndlessSniperWave)
        {
            yield return new WaitForSeconds(1.0f);
            GameSetting.GetInstance().playerConfiguration.maxEndlessSniperWave = wave;
            Resource currentWaveResource = EndlessSniperSFSM.fWaveResource(wave);
            int currentWaveExp = EndlessSniperSFSM.fWaveExp(wave);
            bestWaveResource += currentWaveResource;
            bestExp += currentWaveExp;
            endlessSniperController.endlessSniperUIManager.ShowBestWave(wave,currentWaveResource,currentWaveExp);
        }
        // Counters are cleared before the state's wait; the kill display is refreshed only once
        // eventNum is known.
        currentWaveSum = 0;
        currentWaveKill = 0;
        endlessSniperController.OnUpdateWave(wave);
        endlessZombieProfile.attack_Rate = attack_Rate;
        endlessZombieProfile.hp_rate = hp_rate;
        EndlessSniperSFSM.State cstate = this.state;
        if (cstate.warningFrontWord)
        {
            endlessSniperController.showWarningWord(GameSetting.GetInstance().wordManager.GetWord("uiEndlessSniper1") + " " + wave);
        }
        yield return new WaitForSeconds((float)cstate.deltaTime);
        if (cstate.warningAfterWord)
        {
            endlessSniperController.showWarningWord(GameSetting.GetInstance().wordManager.GetWord("uiEndlessSniper1") + " " + wave);
        }
        int eventNum = activeZombieGeneratorNum;
        // Clamped so the wave never asks for more generators than the list holds.
        if (eventNum > cstate.eventList.Count)
        {
            eventNum = cstate.eventList.Count;
        }
        currentWaveSum = eventNum * zombieNum;
        endlessSniperController.endlessSniperUIManager.OnUpdateKillNumWithNoAnim(currentWaveSum - currentWaveKill, currentWaveSum);
        // Each position is swapped with a random one, so which generators start varies between
        // waves.
        for (int i = 0; i < cstate.eventList.Count; i++)
        {
            GameObject temp = cstate.eventList[i];
            int index = UnityEngine.Random.Range(0, cstate.eventList.Count);
            cstate.eventList[i] = cstate.eventList[index];
            cstate.eventList[index] = temp;
        }
        float rateSum = t1Rate + t2Rate + t3Rate + t4Rate;
        for (int i = 0; i < cstate.eventList.Count; i++)
        {
            GameObject go = cstate.eventList[i];
            
            // The first eventNum shuffled generators get the profile, callback, zombie count, type
            // list and spawn interval before activeSZEvent; later entries are not changed here.
            if (i < eventNum)
            {
                go.SetActive(true);
                EndlessSniperZombieGenerator ev = go.GetComponent<EndlessSniperZombieGenerator>();
                ev.endlessZombieProfile = endlessZombieProfile;
                ev.OnEventDone = OnEventDone;
                ev.num = zombieNum;
                string[] zombieType = new string[zombieNum];
                for (int j = 0; j < zombieNum; j++)
                {
                    // Picks a tier by where a random point in [0, rateSum] falls among the
                    // cumulative weights, then a random name from that tier's array.
                    float rate = UnityEngine.Random.Range(0f, rateSum);
                    if (rate < t1Rate)
                    {
                        zombieType[j] = Const.t1[UnityEngine.Random.Range(0, Const.t1.Length)];
                    }
                    else if (rate < t1Rate + t2Rate)
                    {
                        zombieType[j] = Const.t2[UnityEngine.Random.Range(0, Const.t2.Length)];
                    }
                    else if (rate < t1Rate + t2Rate + t3Rate)
                    {
                        zombieType[j] = Const.t3[UnityEngine.Random.Range(0, Const.t3.Length)];
                    }
                    else
                    {
                        zombieType[j] = Const.t4[UnityEngine.Random.Range(0, Const.t4.Length)];
                    }
                }
                ev.zombieList = zombieType;
                ev.deltaTime = zombieDeltaTime;
                ev.activeSZEvent();
            }
            
        }
    }
    /// <summary>
    /// Callback for each generator: when every non-null, active generator in the list reports
    /// isDone, the remaining attract targets are told to die and the next wave starts.
    /// </summary>
    public void OnEventDone(SZEvent ev)
    {
        Debug.Log("SFSM OnEvent Done :" + ev._fkInstanceID);
		 EndlessSniperSFSM.State state = this.state;
		bool currentStateDone = true;
		foreach(GameObject g in state.eventList)
		{
            if (g != null && g.activeSelf)
			{
    			SZEvent sz = g.GetComponent<SZEvent>();
                Debug.Log("SFSM Checking isDone:" + sz.gameObject.name + " isDone:" + sz.isDone);
    			if(!sz.isDone)
    			{
    				currentStateDone = false;
    			}
			}
		}
		if(currentStateDone)
		{
			Debug.Log("Change TO Next State");
            GameObject[] targets = GameObject.FindGameObjectsWithTag("npc_follow_target");
            if (targets != null && targets.Length > 0)
            {
                for (int i = targets.Length - 1; i >= 0; i--)
                {
                    GameObject f = targets[i];
                    // Only tagged objects that carry a ZombieAttractTarget are removed, each
                    // through its die coroutine run on this component.
                    if (f.GetComponent<ZombieAttractTarget>() != null)
                    {
                        StartCoroutine(f.GetComponent<ZombieAttractTarget>().die());
                    }
                }
            }
			StartCoroutine(OnChangeNextState());
		}

    }
}
