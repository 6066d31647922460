/*
 * Renders one weapon row and routes its buttons. updateData fills the name, description, sprite
 * and stars, then picks one of three states (owned, unlocked but not owned, locked). That state
 * sets the button art and the isEquipBtn flag, which OnEquipOrBuy later reads to choose between
 * equipping and the buy confirmation. It then shows the compare and right buttons only when this
 * row differs from the weapon in the slot named by manager.lastForceSlotName. OnIntoWeaponView
 * stores the weapon on LevelController before loading the "weapon" level.
 */
using UnityEngine;

public class EquipTableWeaponCell : MonoBehaviour {
    public EquipManagerLogic manager;
    //name label
    public UILabel nameLabel;
    //message label
    public UILabel desLabel;

    //weapon image
    public UISprite weaponSprite;
    public UISprite rightBtnBg;
    public GameObject rightBtn;
    public UserWeapon weapon;

    public UISprite background;

    public GameObject compareBtn;

    public UIWeaponStarController weaponStarController;

    public GameObject lockItem;

    public UILabel lockLabel;

    public UISprite leftBg;

    public UICalcExpression bg;

    public UICalcExpression left;
    
    public UICalcExpression right;

    public GameObject glossObject;

    /// <summary>
    /// Stays false until updateData finds the weapon owned, so before the first updateData a press
    /// takes the buy path.
    /// </summary>
    bool isEquipBtn = false;


    //按下购买或装备按钮时候
    public void OnEquipOrBuy()
    {
        if (isEquipBtn)
        {
            //调用装备函数
            manager.OnEquipWeapon(weapon);
        }
        else//免费购买或者购买
        {
            manager.showBuyConfirm(weapon);
        }
    }

    //view
    public void OnIntoWeaponView()
    {
        // Set before loadLevel is called, so the weapon is already stored when loading begins.
        LevelController.GetInstance().transmitObject = weapon;

        LevelController.GetInstance().loadLevel("weapon");
    }

    public void OnShowCompare()
    {
        manager.ShowCompare(this.weapon);
    }

    public void OnShowDetial()
    {
    }

    
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    

    public void updateData()
    {

        // Without a weapon or a manager nothing is updated, and the row keeps whatever it showed
        // before.
        if (weapon != null && manager != null)
        {
            nameLabel.text = weapon.showName;


            desLabel.text = WordManager.Trim(GameSetting.GetInstance().wordManager.GetWord(weapon.description));
            weaponSprite.spriteName = weapon.name;
            weaponStarController.setStar(weapon.maxLevel, weapon.level);

            //如果已经拥有该炮台，则只显示“装备”
            if (weapon.hasWeapon())
            {
                isEquipBtn = true;
                rightBtnBg.spriteName = "equip_btn_force";
                leftBg.spriteName = "titleBgUnlock";
                lockItem.SetActive(false);
                glossObject.SetActive(false);
            }
            else if (!weapon.isLocked)
            {
                isEquipBtn = false;
                rightBtnBg.spriteName = "buy_btn_force";
                leftBg.spriteName = "titleBgUnlock";
                lockLabel.text = weapon.unlockLevel.ToString();
                lockItem.SetActive(false);
                glossObject.SetActive(true);
            }
            else
            {
                // Locked weapons also go through showBuyConfirm because isEquipBtn is false; the
                // lock panel shows the unlock level.
                isEquipBtn = false;
                rightBtnBg.spriteName = "unlock_btn_force";
                leftBg.spriteName = "titleBgLock";
                lockItem.SetActive(true);
                lockLabel.text = weapon.unlockLevel.ToString();
                glossObject.SetActive(true);
            }

            //如果是第一个装备按钮打开的列表视图
            if (manager.lastForceSlotName == "mainWeaponSlot")
            {
                // Compare is offered only when the slot already holds a different weapon; an empty
                // slot or the same weapon hides it.
                if (GameSetting.GetInstance().mainWeapon == null)
                {
                    compareBtn.SetActive(false);
                }
                else
                {
                    if (GameSetting.GetInstance().mainWeapon == weapon)
                    {
                        compareBtn.SetActive(false);
                    }
                    else
                    {
                        compareBtn.SetActive(true);
                    }

                    
                }
            }
            else if (manager.lastForceSlotName == "secondWeaponSlot")
            {
                if (GameSetting.GetInstance().secondWeapon ==  null)
                {
                    compareBtn.SetActive(false);
                    rightBtn.SetActive(false);
                }
                else if (GameSetting.GetInstance().secondWeapon == weapon)
                {
                    compareBtn.SetActive(false);
                }
                else
                {
                    compareBtn.SetActive(true);
                }
            }

            // Runs after the slot checks and sets rightBtn in every case: hidden for the weapon
            // already in the chosen slot, shown for every other row, including when
            // lastForceSlotName matches neither slot name.
            if (manager.lastForceSlotName == "mainWeaponSlot" && GameSetting.GetInstance().mainWeapon == weapon)
            {
                rightBtn.SetActive(false);
            }
            else if (manager.lastForceSlotName == "secondWeaponSlot" && GameSetting.GetInstance().secondWeapon == weapon)
            {
                rightBtn.SetActive(false);
            }
            else
            {
                rightBtn.SetActive(true);
            }
        }

    }
}
