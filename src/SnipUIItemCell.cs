using UnityEngine;

/// <summary>
/// 道具展示Cell
/// </summary>
public class SnipUIItemCell : MonoBehaviour {
 
    public WeaponConfiguration.ShopItem item;

    public UILabel numLabel;

    public UISprite itemSprite;

    public SnipUIManager manager;

    /// <summary>
    /// Passes the item to the manager on every click; nothing here checks the owned count.
    /// </summary>
    public void OnItemClick()
    {
        manager.OnUserItem(item);
    }

	// Use this for initialization
	void Start () {
    }

    // Update is called once per frame
    void Update () {
	}

    public void updateData()
    {
        // Shows the owned count of this item from GameSetting with a "*" after it, for example
        // "3*".
        numLabel.text = GameSetting.GetInstance().getPackItemNum(item.id).ToString() + "*";
        itemSprite.spriteName = item.altasName;
    }

    
}
