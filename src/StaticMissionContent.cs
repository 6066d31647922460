using UnityEngine;
using LitJson;

/// <summary>
/// The story missions from the bundled snip_zombie_mission text, in map order;
/// playerConfiguration.missionPrecess keeps one completion flag for each.
/// </summary>
public class StaticMissionContent {
	
	public class Mission {
		public string name;
		// Scene the mission is played in; name is a word key.
		public string scene;
	}
	
	public Mission[] missions;
	
	// Built while the setting itself is loading, so it is handed in rather than fetched.
	public StaticMissionContent(GameSetting setting){
		TextAsset text=Resources.Load(GameSetting.RES_TEXT_ZOMBIE_MISSION, typeof(TextAsset)) as TextAsset;
		if(text==null){
			Debug.LogError("mission configuration not exists");
		}
		missions=JsonMapper.ToObject<Mission[]>(text.text);
	}
}
