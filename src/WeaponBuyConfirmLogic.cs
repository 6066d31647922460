/*
 * Runs a confirmation dialog for buying, unlocking or upgrading a weapon. A caller sets weapon and
 * weaponManagerLogic, then calls updateData, which fills the text, price, stars and stat bars from
 * the weapon's next-level values. OnConfirm tries the purchase through weapon.buy. On success it
 * plays a sound and then either equips the weapon or refreshes the manager, depending on
 * isBuyOrUnlock. OnConfirm, OnClose and Escape (once tutorials are over) all destroy the dialog.
 */
using UnityEngine;

public class WeaponBuyConfirmLogic : MonoBehaviour
{
    private const int CELL_WIDTH = 8;
    private const int CELL_HEIGHT = 16;

    public WeaponManagerLogic weaponManagerLogic;
    public UserWeapon weapon;

    public UILabel description;
    public UILabel priceLabel;
    public UISprite priceSprite;
    public UISprite weaponSprite;
    public UILabel weaponName;

    public UISprite damageProgress;
    public UISprite accProgress;
    public UISprite fireProgress;
    public UISprite reloadProgress;
    public UISprite clipProgress;

    public UISprite damageProgressBg;
    public UISprite accProgressBg;
    public UISprite fireProgressBg;
    public UISprite reloadProgressBg;
    public UISprite clipProgressBg;
    public UIWeaponStarController star;

    /// <summary>
    /// True while the weapon is not owned, so a successful confirm equips it. False for an owned
    /// weapon, so confirm refreshes the manager's data instead. updateData sets it.
    /// </summary>
    public bool isBuyOrUnlock = false;

    public AudioClip successClip;

    public UILabel damageLabel;

    /// <summary>
    /// Background bar width for a max ratio of 1, before updateData adds 11 and snaps the width to
    /// cells.
    /// </summary>
    public float maxProcessBgWidth = 137;

    public void OnClose()
    {
        Destroy(gameObject);
    }

    public void OnConfirm()
    {
        if (weapon != null)
        {
            // If buy reports failure, no sound plays and the manager is not touched, but the
            // dialog is still destroyed below.
            if (weapon.buy())
            {
                NGUITools.PlaySound(successClip);
                if (isBuyOrUnlock)
                {
                    weaponManagerLogic.OnEquip();
                }
                else
                {
                    weaponManagerLogic.updateWeaponData(true);
                }
            }
        }
        Destroy(gameObject);
    }

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Escape closes the dialog only after tutorials are over, so it can't be dismissed this
        // way during a tutorial.
        if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
        {
            OnClose();
        }
    }

    private Vector3 AdjustScaleByCellWidth(Vector3 _scale)
    {
        Vector3 result = Vector3.zero;

        Vector3 scale = _scale;

        // Rounds x down to whole 8-unit cells and then adds half a cell. For example, x = 30 gives
        // 3 cells and 24 + 4 = 28, while y and z pass through unchanged.
        int cellCount = (int)(scale.x / CELL_WIDTH);

        int adjust_width = CELL_WIDTH * cellCount + CELL_WIDTH / 2;

        result = new Vector3(adjust_width, scale.y, scale.z);

        return result;
    }

    public void updateData()
    {
        if (weapon != null)
        {
            //confirm or cancel
            string confirmMsg = GameSetting.GetInstance().wordManager.GetWord("uiWeaponManagerLogic4");

            //star_control
            if (!weapon.hasWeapon())
            {
                // An unowned weapon shows no filled stars.
                star.setStar(weapon.maxLevel, 0);
            }
            else
            {
                // An owned weapon shows one star more than its current level.
                star.setStar(weapon.maxLevel, weapon.level + 1);
            }

            //unlock && buy
            isBuyOrUnlock = true;
            // Locked weapons get the unlock wording. The ownership check after this one overrides
            // both the wording and the flag, so an owned weapon always ends with isBuyOrUnlock
            // false.
            if (weapon.isLocked)
            {
                confirmMsg = GameSetting.GetInstance().wordManager.GetWord("uiWeaponManagerLogic5");
                isBuyOrUnlock = true;
            }
            //keepItem
            if (weapon.hasWeapon())
            {
                confirmMsg = GameSetting.GetInstance().wordManager.GetWord("uiWeaponManagerLogic6");
                isBuyOrUnlock = false;
            }
            //change description
            description.text = GameSetting.GetInstance().wordManager.GetWord("uiWeaponManagerLogic3") + " " + confirmMsg + "?";
            //change sprite_Money && price
            if (weapon.nextLevelResource.cash > 0)
            {
                // The cash price is shown whenever it is positive. Otherwise the gold price is
                // shown, even if it is zero.
                priceSprite.spriteName = "cash";
                priceLabel.text = weapon.nextLevelResource.cash.ToString();
            }
            else
            {
                priceSprite.spriteName = "gold";
                priceLabel.text = weapon.nextLevelResource.gold.ToString();
            }
            // Resizes the sprite to the native size of its newly named image.
            priceSprite.MakePixelPerfect();

            //weapon
            weaponName.text = weapon.showName;
            // The sprite is looked up by the weapon's internal name, not by showName.
            weaponSprite.spriteName = weapon.name;

            Vector3 scale;
            //bg_xxx

            scale = new Vector3(weapon.maxRdamage * maxProcessBgWidth + 11, 16, 0);
            // Each background width is the stat's max ratio times maxProcessBgWidth plus 11, then
            // snapped by WeaponUIProgress. For example, a ratio of 0.5 gives 68.5 + 11 = 79.5
            // before snapping.
            damageProgressBg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(scale);
            scale = new Vector3(weapon.maxRacc * maxProcessBgWidth + 11, 16, 0);
            accProgressBg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(scale);
            scale = new Vector3(weapon.maxRfireRate * maxProcessBgWidth + 11, 16, 0);
            fireProgressBg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(scale);
            scale = new Vector3(weapon.maxRreloadRate * maxProcessBgWidth + 11, 16, 0);
            reloadProgressBg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(scale);
            scale = new Vector3(weapon.maxRammo * maxProcessBgWidth + 11, 16, 0);
            clipProgressBg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(scale);

            // Each foreground bar is sized from the next-level value against the max, relative to
            // its background. The backgrounds must therefore be resized above first.
            damageProgress.transform.localScale = WeaponUIProgress.GetScaleByRate(damageProgressBg, weapon.NextLevelRdamage, weapon.maxRdamage, damageProgress);
            accProgress.transform.localScale = WeaponUIProgress.GetScaleByRate(accProgressBg, weapon.NextLevelRacc, weapon.maxRacc, accProgress);
            fireProgress.transform.localScale = WeaponUIProgress.GetScaleByRate(fireProgressBg, weapon.NextLevelRfireRate, weapon.maxRfireRate, fireProgress);
            reloadProgress.transform.localScale = WeaponUIProgress.GetScaleByRate(reloadProgressBg, weapon.NextLevelRreloadRate, weapon.maxRreloadRate, reloadProgress);
            clipProgress.transform.localScale = WeaponUIProgress.GetScaleByRate(clipProgressBg, weapon.NextLevelRammo, weapon.maxRammo, clipProgress);

            // Only damage gets a numeric label, and it shows the next-level value.
            damageLabel.text = weapon.NextLevelRdamage.ToString();
        }
    }
}
