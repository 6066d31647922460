using UnityEngine;

/// <summary>
/// The "StoryController" of a mission scene. Of the scene's stories it keeps the one named like
/// GameSetting.nextMission (else the first) active as currentStoryGameObject and answers for it.
/// </summary>
public class StoryController : MonoBehaviour, IStoryController {
	public GameObject[] stories;
	private GameObject current;

	void Awake(){
		// Loaded without the map choosing its mission: the mission is the one this scene plays.
		if(GameSetting.nextMission == null || GameSetting.nextMission.scene != Application.loadedLevelName){
			foreach(StaticMissionContent.Mission m in GameSetting.GetInstance().staticMissionContent.missions){
				if(m.scene == Application.loadedLevelName){
					GameSetting.nextMission = m;
					break;
				}
			}
		}
		foreach(GameObject story in stories){
			if(current == null && GameSetting.nextMission != null && story.name == GameSetting.nextMission.name){
				current = story;
			}
		}
		if(current == null && stories.Length > 0){
			current = stories[0];
		}
		foreach(GameObject story in stories){
			story.SetActive(story == current);
		}
	}

	public GameObject currentStoryGameObject {
		get { return current; }
	}

	private SFSM_Sniper_Zombie story {
		get { return current == null ? null : current.GetComponent<SFSM_Sniper_Zombie>(); }
	}

	public bool isOver {
		get { return story != null && story.isOver; }
	}

	/// <summary>
	/// In a protect mission the player's health stands for what is protected and cannot be healed.
	/// </summary>
	public bool isProtectMode {
		get { return story != null && story.enemyType == SFSM_Sniper_Zombie.StoryEnemyType.Protect; }
	}

	/// <summary>
	/// Kill cash is raised by the equipped glove: 1 + its increaseCash.
	/// </summary>
	public float goldRate(){
		GameSetting setting = GameSetting.GetInstance();
		WeaponConfiguration.Glove glove = setting.gloveWithId(setting.playerConfiguration.glove.itemId);
		return glove == null ? 1f : 1f + (float)glove.increaseCash;
	}

	public void continueMission(){
		story.continueMission();
	}

	void OnPlayerDie(){
		story.OnMissionFailed();
	}
}
