using UnityEngine;

/// <summary>
/// The main menu (GamePanel): its top bar, and the way into the weapon manager.
/// </summary>
public class GameEntry : MonoBehaviour {
	public TopBarLogic topBarLogic;

	/// <summary>
	/// Opens the weapon manager on the weapon the caller put in LevelController.transmitObject.
	/// </summary>
	public void OnWeaponManager(){
		LevelController.GetInstance().loadLevel("weapon");
	}
}
