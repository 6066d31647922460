using UnityEngine;

/// <summary>
/// Panel that introduces the zombie types new to a mission, one picture each. A tap on it closes it
/// through SnipUIManager, which resumes the mission.
/// </summary>
public class NewZombieTypeController : MonoBehaviour {
	public SnipUIManager snipUIManager;
	public UISprite[] zombieSprites;

	public void setZombies(string[] zombies){
		for(int i = 0; i < zombieSprites.Length; i++){
			bool has = zombies != null && i < zombies.Length;
			zombieSprites[i].gameObject.SetActive(has);
			if(has){
				zombieSprites[i].spriteName = zombies[i];
			}
		}
	}

	void OnClick(){
		snipUIManager.hideNewZombieTypeController();
	}
}
