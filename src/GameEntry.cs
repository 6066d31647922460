using UnityEngine;

/// <summary>
/// The main menu (GamePanel): its top bar, the menus it opens, and the way into the weapon manager.
/// </summary>
public class GameEntry : MonoBehaviour {
	public TopBarLogic topBarLogic;
	// Prefabs of the endless-mode menu and the special offer popup, opened over the main menu.
	public GameObject endlessSniperMenu;
	public GameObject specialOffPopup;

	// A special offer that has just started opens its popup once.
	void Start(){
		if(GameSetting.GetInstance().needPopupSpecialOff){
			GameSetting.GetInstance().needPopupSpecialOff=false;
			OnSpecialOff();
		}
	}

	// SomeCallBacks finds this object as "PanelLogic": a gift or a purchase shows in the top bar.
	public void updateTopBar(){
		topBarLogic.updateUserInfo();
	}

	public void OnPaySuccess(){
		updateTopBar();
	}

	public void OnEndlessSniper(){
		EndlessSniperMissionViewController menu=AddChild(endlessSniperMenu).GetComponent<EndlessSniperMissionViewController>();
		menu.gameEntry=this;
		menu.updateData();
	}

	public void OnSpecialOff(){
		SpecialOffPopupController popup=AddChild(specialOffPopup).GetComponent<SpecialOffPopupController>();
		popup.gameEntry=this;
		popup.updateData();
	}

	private GameObject AddChild(GameObject prefab){
		GameObject go=Instantiate(prefab) as GameObject;
		go.transform.parent=transform.parent;
		return go;
	}

	/// <summary>
	/// Opens the weapon manager on the weapon the caller put in LevelController.transmitObject.
	/// </summary>
	public void OnWeaponManager(){
		LevelController.GetInstance().loadLevel("weapon");
	}
}
