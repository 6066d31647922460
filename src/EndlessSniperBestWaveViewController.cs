/*
 * Popup listing the rewards for reaching a best wave. updateData builds the title from three
 * localized words around the wave number. It then clones one item per nonzero reward (cash, then
 * gold, then experience) under itemParent. Closing through OnClose or Escape notifies the UI
 * manager and destroys the popup.
 */
using UnityEngine;

public class EndlessSniperBestWaveViewController : MonoBehaviour {

	public int wave;
	public GameObject originalItem;
	public Transform itemParent;
	public UILabel titleLabel;
	public EndlessSniperUIManager endlessSniperUIManager;
	public Resource resource;
	public int exp;

	public void OnClose() {
		endlessSniperUIManager.OnBestWaveClose ();
		Destroy (gameObject);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			OnClose();
		}
	}

	/// <summary>
	/// wave, resource and exp must be set before this is called. Nothing is cleared, so each call
	/// adds another set of items.
	/// </summary>
	public void updateData () {
		titleLabel.text = GameSetting.GetInstance ().wordManager.GetWord ("uiEndlessSniper1") + " " + wave.ToString() + " " + GameSetting.GetInstance ().wordManager.GetWord ("uiEndlessSniper2") + " " + GameSetting.GetInstance ().wordManager.GetWord ("uiEndlessSniper3");
		if (resource.cash > 0) {
			GameObject cashObject = (GameObject)Instantiate (originalItem);
			// Clones are parented and then reset to unit scale and zero local position.
			// UIGridMid.Reposition places them at the end.
			cashObject.transform.parent = itemParent;
			cashObject.transform.localScale = new Vector3(1,1,1);
			cashObject.transform.localPosition =  new Vector3(0,0,0);
			cashObject.GetComponent<LevelupItemController>().itemSprite.spriteName = "cash5";
			cashObject.GetComponent<LevelupItemController>().numLabel.text = "x" + resource.cash;
		}

		if (resource.gold > 0) {
			GameObject goldObject = (GameObject)Instantiate (originalItem);
			goldObject.transform.parent = itemParent;
			goldObject.transform.localScale = new Vector3(1,1,1);
			goldObject.transform.localPosition =  new Vector3(0,0,0);
			goldObject.GetComponent<LevelupItemController>().itemSprite.spriteName = "gold5";
			goldObject.GetComponent<LevelupItemController>().numLabel.text = "x" + resource.gold;
		}

		if (exp > 0) {
			GameObject xpObject = (GameObject)Instantiate (originalItem);
			xpObject.transform.parent = itemParent;
			xpObject.transform.localScale = new Vector3(1,1,1);
			xpObject.transform.localPosition =  new Vector3(0,0,0);
			xpObject.GetComponent<LevelupItemController>().itemSprite.spriteName = "xp_big";
			xpObject.GetComponent<LevelupItemController>().numLabel.text = "x" + exp;
			// The XP icon turns off its ScaleToFitBound and takes its pixel-perfect size; the cash
			// and gold icons keep it as cloned.
			xpObject.GetComponent<LevelupItemController>().itemSprite.gameObject.GetComponent<ScaleToFitBound>().enabled = false;
			xpObject.GetComponent<LevelupItemController>().itemSprite.MakePixelPerfect();
		}

		itemParent.GetComponent<UIGridMid> ().Reposition ();
	}
}
