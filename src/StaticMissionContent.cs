using UnityEngine;
using LitJson;

/// <summary>
/// The story missions from snip_zombie_mission, in map order.
/// </summary>
public class StaticMissionContent {
	
	public class Mission {
		public string name;
		// Scene the mission is played in; name is a word key.
		public string scene;
	}
	
	public Mission[] missions;
	
	public StaticMissionContent(GameSetting setting){
		TextAsset text=Resources.Load(GameSetting.RES_TEXT_ZOMBIE_MISSION, typeof(TextAsset)) as TextAsset;
		if(text==null){
			Debug.LogError("mission configuration not exists");
		}
		missions=JsonMapper.ToObject<Mission[]>(text.text);
	}
}
