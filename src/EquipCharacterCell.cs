/*
 * Shows one shop item in the equipment screen and sends its button press to the manager.
 * updateData sets isBuy from whether the item is in the player's pack, switches the button sprite
 * between buy and equip, and for four item kinds shows the equipped sign instead of the button
 * when the item's id matches the player's equipped slot. OnBuyOrEquip relies on isBuy, so
 * updateData must run before the button is used.
 */
using UnityEngine;

public class EquipCharacterCell : MonoBehaviour {
	public EquipManagerLogic manager;
	public WeaponConfiguration.ShopItem characterItem;
	public UISprite characterSprite;
	public UILabel characterLabel;
	public UISprite btnSprite;
	public bool isBuy;
	public UISprite equipedSign;
	public UILabel description;

	public void OnBuyOrEquip(){
		if (isBuy)
			manager.OnBuyCharacter(characterItem);
		else
			manager.OnEquipCharacter(characterItem);
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateData(){
		if (characterItem != null) {

			// A missing pack entry means the item is not owned, so the button offers buying.
			if(GameSetting.GetInstance().GetPackItem(characterItem.id) == null)
			{
				isBuy = true;
				btnSprite.spriteName = "buy_btn_force";
				// Component.name renames the button's GameObject, keeping it equal to the sprite
				// name.
				btnSprite.transform.parent.GetComponent<UIButtonPressState>().name = "buy_btn_force";
			}
			else
			{
				isBuy = false;
				btnSprite.spriteName = "equip_btn_force";
				btnSprite.transform.parent.GetComponent<UIButtonPressState>().name = "equip_btn_force";
			}

			// The four type checks are separate, so an item matching none of them leaves the sign
			// and button in their current state.
			if(characterItem is WeaponConfiguration.BulletProof)
			{
				if(GameSetting.GetInstance().playerConfiguration.bulletProof.itemId == characterItem.id)
				{
					equipedSign.gameObject.SetActive(true);
					btnSprite.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					equipedSign.gameObject.SetActive(false);
					btnSprite.transform.parent.gameObject.SetActive(true);
				}
			}

			if(characterItem is WeaponConfiguration.Glove)
			{
				if(GameSetting.GetInstance().playerConfiguration.glove.itemId == characterItem.id)
				{
					equipedSign.gameObject.SetActive(true);
					btnSprite.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					equipedSign.gameObject.SetActive(false);
					btnSprite.transform.parent.gameObject.SetActive(true);
				}
			}

			if(characterItem is WeaponConfiguration.GoldenClip)
			{
				if(GameSetting.GetInstance().playerConfiguration.goldenClip.itemId == characterItem.id)
				{
					equipedSign.gameObject.SetActive(true);
					btnSprite.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					equipedSign.gameObject.SetActive(false);
					btnSprite.transform.parent.gameObject.SetActive(true);
				}
			}

			if(characterItem is WeaponConfiguration.GoldenBullet)
			{
				if(GameSetting.GetInstance().playerConfiguration.goldenBullet.itemId == characterItem.id)
				{
					equipedSign.gameObject.SetActive(true);
					btnSprite.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					equipedSign.gameObject.SetActive(false);
					btnSprite.transform.parent.gameObject.SetActive(true);
				}
			}

			

			characterLabel.text = characterItem.name;
			characterSprite.spriteName = characterItem.altasName;

			// The description field is a key that wordManager turns into display text.
			description.text = GameSetting.GetInstance().wordManager.GetWord(characterItem.description);
			// Resizes the sprite to the newly set sprite's native pixel size.
			characterSprite.MakePixelPerfect();
		}
	}
}
