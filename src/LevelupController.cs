using UnityEngine;

/// <summary>
/// Level-up popup of the score screen: shows the new level and the award of the level left (item,
/// cash, gold), one entry each. A tap closes it and tells the score screen (OnLevelupClosed).
/// </summary>
public class LevelupController : MonoBehaviour {
	public LevelupAwardConfiguration.LevelupAward award;
	public GameObject scoreControllerGameObject;
	public UILabel levelLabel;
	public GameObject originalItem;
	public Transform itemParent;

	public void updateData(){
		levelLabel.text = "Lv." + GameSetting.GetInstance().playerConfiguration.GetLevel();
		if(award.item != null && award.itemNum > 0){
			addItem(award.item.altasName, award.itemNum);
		}
		if(award.cash > 0){
			addItem("cash5", award.cash);
		}
		if(award.gold > 0){
			addItem("gold5", award.gold);
		}
		itemParent.GetComponent<UIGridMid>().Reposition();
	}

	void addItem(string spriteName, int num){
		GameObject go = (GameObject)Instantiate(originalItem);
		go.transform.parent = itemParent;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.SetActive(true);
		go.GetComponent<LevelupItemController>().itemSprite.spriteName = spriteName;
		go.GetComponent<LevelupItemController>().numLabel.text = "x" + num;
	}

	void OnClick(){
		scoreControllerGameObject.SendMessage("OnLevelupClosed");
		gameObject.SetActive(false);
	}
}
