using System;

/// <summary>
/// Counts today's missions completed, headshots and zombie kills; a new day starts from 0.
/// </summary>
public class DailyTaskController {
	
	public enum Type {
		COMPLETEMISSION = 0,
		HEADSHOT = 1,
		KILL_ZOMBIE = 2
	}
	
	private GameSetting setting;
	
	// Built while the setting itself is loading, so it is handed in rather than fetched.
	public DailyTaskController(GameSetting setting){
		this.setting=setting;
	}
	
	/// <summary>
	/// Starts a new day's counts when the last check was on an earlier day (or never: "0").
	/// </summary>
	public void checkTime(){
		PlayerConfiguration pc=setting.playerConfiguration;
		long last=Int64.Parse(pc.lastChekDailyTaskTime)/10000000/60/60/24;
		long today=DateTime.Now.ToLocalTime().Ticks/10000000/60/60/24;
		if(today>last||pc.dailyTaskRecords==null){
			pc.dailyTaskRecords=new int[Enum.GetValues(typeof(Type)).Length];
			pc.lastChekDailyTaskTime=DateTime.Now.ToLocalTime().Ticks.ToString();
		}
	}
	
	public void addTaskRecord(Type type){
		checkTime();
		setting.playerConfiguration.dailyTaskRecords[(int)type]++;
	}
}
