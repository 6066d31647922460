/*
 * Shows one item's pack count in a slot and greys it out when none are held, or when it is the
 * health-recovery item during a Protect-type enemy. Clicks only reach the callback after
 * updateData has set itemEable.
 */
using UnityEngine;

/// <summary>
/// 道具格子
/// </summary>
public class SnipUIItemSlot : MonoBehaviour {

    public UILabel label;

    public UISprite sprite;

    public WeaponConfiguration.ShopItem item;

    public IUIItemSlotCallback iUIItemSlotCallback;

    public bool itemEable;

    public void OnItemClick()
    {
        if (itemEable)
        {
            iUIItemSlotCallback.OnUserItem(item);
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
        int count = GameSetting.GetInstance().getPackItemNum(item.id);
        label.text = GameSetting.GetInstance().getPackItemNum(item.id).ToString();
        // The object casts make this a reference comparison rather than any == the item type
        // defines.
        if (count > 0 && !(iUIItemSlotCallback.enemyType == SFSM_Sniper_Zombie.StoryEnemyType.Protect && (object)item == (object)GameSetting.GetInstance().weaponConfiguration.healthRecover ))
        {
            label.gameObject.SetActive(true);
            sprite.color = Color.white;
            itemEable = true;
        }
        else
        {
            label.gameObject.SetActive(false);
            // A half-grey tint marks the slot as unusable, while alpha stays full so it remains
            // visible.
            sprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            itemEable = false; 
        }
        sprite.spriteName = item.altasName;
    }
}
