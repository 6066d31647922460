/*
 * Fills one shop item row in the equip table and routes its two buttons. updateData copies the
 * item's sprite, name, owned count from GameSetting and looked-up description into the row, then
 * hides the equip button when the item is the one the manager reports for its current forced slot.
 * OnBuy hands the item to the manager, while OnEquip calls whatever equipAction a caller assigned
 * and does nothing if none is set.
 */
using UnityEngine;

public class EquipTableItemCell : MonoBehaviour 
{
    public WeaponConfiguration.ShopItem item;

    public EquipManagerLogic manager;

    public UISprite itemSprite;

    public UILabel nameLabel;

    public UILabel numLabel;

    public UILabel description;

    public GameObject equipBtnObject;

    public System.Action<WeaponConfiguration.ShopItem> equipAction;

    public void OnBuy()
    {
        manager.OnBuyItems(item);
    }

    public void OnEquip()
    {
        if (equipAction != null)
        {
            equipAction(item);
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void updateData()
    {
        if (item != null)
        {
            itemSprite.spriteName = item.altasName;
            // MakePixelPerfect resizes the sprite to the new frame, so it has to run after
            // spriteName is changed.
            itemSprite.MakePixelPerfect();
            //set name label
            nameLabel.text = item.name;
            //set num label
            numLabel.text = GameSetting.GetInstance().getPackItemNum(item.id).ToString();

            //des
            description.text = GameSetting.GetInstance().wordManager.GetWord(item.description);

            //只有用于装备的时候的 炮台有装备icon显示
            if (manager.currentForceItemSlotShopItem() == item)
            {
                // The object and its child sprite are switched off together, and the else branch
                // turns both back on, so a reused row never keeps a stale state.
                equipBtnObject.SetActive(false);
                if (equipBtnObject.GetComponentInChildren<UISprite>() != null)
                {
                    equipBtnObject.GetComponentInChildren<UISprite>().enabled = false;
                }
            }
            else
            {
                equipBtnObject.SetActive(true);
                if (equipBtnObject.GetComponentInChildren<UISprite>() != null)
                {
                    equipBtnObject.GetComponentInChildren<UISprite>().enabled = true;
                }
            }
        }

    }
    
}
