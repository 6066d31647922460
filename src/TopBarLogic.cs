using UnityEngine;

/// <summary>
/// The menus' top bar: the player's gold and cash.
/// </summary>
public class TopBarLogic : MonoBehaviour {
	public UILabel goldLabel;
	public UILabel cashLabel;

	void Start(){
		updateUserInfo();
	}

	public void updateUserInfo(){
		Resource resource = GameSetting.GetInstance().playerConfiguration.resource;
		goldLabel.text = resource.gold.ToString();
		cashLabel.text = resource.cash.ToString();
	}
}
