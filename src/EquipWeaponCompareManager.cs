/*
 * Shows two weapons side by side in a popup. Once leftWeapon and rightWeapon are set, UpdateData
 * fills each side's sprite, damage, name and stars and sizes four stat bars per side. Each
 * background bar's width comes from the weapon's max value, and each foreground bar comes from
 * WeaponUIProgress.GetScaleByRate measured against that background. Escape closes the popup
 * through OnClose, but only after the tutorials are over.
 */
using UnityEngine;

public class EquipWeaponCompareManager : MonoBehaviour {
    public UserWeapon leftWeapon;

    public UserWeapon rightWeapon;

    public UISprite leftWeaponSprite, ldp, lap, lfp, lrp, lcp, rightWeaponSprite, rdp, rap, rfp, rrp, rcp;

    public UISprite ldg, lag, lfg, lrg, lcg, rdg, rag, rfg, rrg, rcg;

    public UILabel nameLeft, nameRight;

    public UIWeaponStarController starLeft, starRight;

    /// <summary>
    /// 最大的 满进度条长
    /// </summary>
    public float maxProcessBgWidth = 204f;

    public UILabel damageL, damageR;
    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Escape is ignored while GameSetting reports the tutorials as unfinished.
        if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
        {
            OnClose();
        }
	}

    /// <summary>
    /// Destroys the whole GameObject, not just this component.
    /// </summary>
    public void OnClose() { Destroy(gameObject); }

    public void UpdateData()
    {
        // If either weapon is missing, nothing is drawn and the widgets keep their previous state.
        if (leftWeapon != null && rightWeapon != null)
        {
            //左边显示
            leftWeaponSprite.spriteName = leftWeapon.name;
            damageL.text = leftWeapon.Rdamage.ToString();

            //左侧背景长度
            lag.transform.localScale  = WeaponUIProgress.AdjustScaleByCellWidth(new Vector3((leftWeapon.maxRacc * maxProcessBgWidth + 8f), 13f));
            // Background width is the max value times maxProcessBgWidth plus 8, at height 13, then
            // passed through AdjustScaleByCellWidth; for example, a max of 0.5 gives 0.5 × 204 + 8
            // = 110 before adjustment.
            lfg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(new Vector3(leftWeapon.maxRfireRate * maxProcessBgWidth + 8f, 13f));
            lrg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(new Vector3(leftWeapon.maxRreloadRate * maxProcessBgWidth + 8f, 13f));
            lcg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(new Vector3(leftWeapon.maxRammo * maxProcessBgWidth + 8f, 13f));
            
            //左侧前景长度
            lap.transform.localScale = WeaponUIProgress.GetScaleByRate(lag, leftWeapon.Racc, leftWeapon.maxRacc, lap);
            // Foreground bars are scaled after their backgrounds, because the already-sized
            // background sprite is passed to GetScaleByRate along with the current and max values.
            lfp.transform.localScale = WeaponUIProgress.GetScaleByRate(lfg, leftWeapon.RfireRate, leftWeapon.maxRfireRate, lfp);
            lrp.transform.localScale = WeaponUIProgress.GetScaleByRate(lrg, leftWeapon.RreloadRate, leftWeapon.maxRreloadRate, lrp);
            lcp.transform.localScale = WeaponUIProgress.GetScaleByRate(lcg, leftWeapon.Rammo, leftWeapon.maxRammo, lcp);



            //右边显示
            rightWeaponSprite.spriteName = rightWeapon.name;
            damageR.text = rightWeapon.Rdamage.ToString();

            //右边背景长度
            rag.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(new Vector3((rightWeapon.maxRacc * maxProcessBgWidth + 8f), 13f));
            // The right side repeats the same formulas, so both columns share one scale.
            rfg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(new Vector3(rightWeapon.maxRfireRate * maxProcessBgWidth + 8f, 13f));
            rrg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(new Vector3(rightWeapon.maxRreloadRate * maxProcessBgWidth + 8f, 13f));
            rcg.transform.localScale = WeaponUIProgress.AdjustScaleByCellWidth(new Vector3(rightWeapon.maxRammo * maxProcessBgWidth + 8f, 13f));
            
            //右侧前景长度
            rap.transform.localScale = WeaponUIProgress.GetScaleByRate(rag, rightWeapon.Racc, rightWeapon.maxRacc, rap);
            rfp.transform.localScale = WeaponUIProgress.GetScaleByRate(rfg, rightWeapon.RfireRate, rightWeapon.maxRfireRate, rfp);
            rrp.transform.localScale = WeaponUIProgress.GetScaleByRate(rrg, rightWeapon.RreloadRate, rightWeapon.maxRreloadRate, rrp);
            rcp.transform.localScale = WeaponUIProgress.GetScaleByRate(rcg, rightWeapon.Rammo, rightWeapon.maxRammo, rcp);
            
            //名字显示
            nameLeft.text = leftWeapon.showName;
            nameRight.text = rightWeapon.showName;
            starLeft.setStar(leftWeapon.maxLevel, leftWeapon.level);
            starRight.setStar(rightWeapon.maxLevel, rightWeapon.level);
        }
    }
}
