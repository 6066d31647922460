/*
 * Drives the endless sniper mission menu. Play is gated on player level 3 (unlockLv), the player
 * picks one of two sniper weapons they own, and the menu shows the best wave reached plus the next
 * three milestone rewards. The choice lives in playerConfiguration.endlessSniperWeaponIndex (0
 * none, 1 Sniper, 2 SVD), and each selection re-runs updateData so highlights, greyed sprites,
 * star rows and buttons follow that shared value. OnStart loads the endless_sniper level once the
 * index is non-zero and otherwise flashes the helper for a second. The info buttons hand one
 * weapon to the weapon manager and close this view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class EndlessSniperMissionViewController : MonoBehaviour {
    public GameEntry gameEntry;
    public UISprite sniperBg;
    public UISprite sniperSprite;
    public UISprite svdBg;
    public UISprite svdSprite;

    public UILabel maxEndlessSniperWaveLabel;
    public UILabel waveNameLabel;
    public UILabel unlockLabel;
    public GameObject helper;
    /// <summary>
    /// Milestone preview rows; updateData writes indices 0 to 2, so at least three must be
    /// assigned.
    /// </summary>
    public EndlessSniperMissionWaveRewardViewController[] rewards;

    public GameObject startBtn;
    public UIWeaponStarController ws1;
    public UIWeaponStarController ws2;

    public UISprite leftWeaponInfoSprite;
    public UISprite rightWeaponInfoSprite;
   
	void Start () {
	
	}
    /// <summary>
    /// Player level needed to select a weapon, start the mission, or see the best-wave label and
    /// the info icons.
    /// </summary>
    private int unlockLv = 3;

    /// <summary>
    /// Hides the helper one second after ShowHelper turns it on.
    /// </summary>
    IEnumerator hideHelper()
    {
        yield return new WaitForSeconds(1);
        helper.SetActive(false);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// The weapon is placed in transmitObject before the weapon manager is opened, so it is set
    /// when OnWeaponManager runs; this view then destroys itself.
    /// </summary>
    public void OnLeftWeaponInfo()
    {
        LevelController.GetInstance().transmitObject = GameSetting.GetInstance().weaponWithName("Sniper");
        gameEntry.OnWeaponManager();
        Destroy(gameObject);
    }
    public void OnRightWeaponInfo()
    {
        LevelController.GetInstance().transmitObject = GameSetting.GetInstance().weaponWithName("SVD");
        gameEntry.OnWeaponManager();
        Destroy(gameObject);
    }
    public void OnSelectSniper()
    {
        // The tap is ignored unless the weapon is owned and the player has reached unlockLv; index
        // 1 marks the Sniper, and OnSelectSVD uses 2 the same way.
        if (GameSetting.GetInstance().weaponWithName("Sniper").hasWeapon() && GameSetting.GetInstance().playerConfiguration.GetLevel() >= unlockLv)
        {
            GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex = 1;
            updateData();
        }
    }

    public void OnSelectSVD()
    {
        if (GameSetting.GetInstance().weaponWithName("SVD").hasWeapon() && GameSetting.GetInstance().playerConfiguration.GetLevel() >= unlockLv)
        {
            GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex = 2;
            updateData();
        }
    }
    /// <summary>
    /// Below unlockLv nothing happens; with no weapon picked (index 0) the helper is shown instead
    /// of loading the level.
    /// </summary>
    public void OnStart()
    {
        if (GameSetting.GetInstance().playerConfiguration.GetLevel() >= unlockLv)
        {
            if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex != 0)
            {
                LevelController.GetInstance().loadLevelWithLoadingScen("endless_sniper");
            }
            else
            {
                ShowHelper();
            }
        }
    }

    void ShowHelper()
    {
        // The activeSelf check stops repeated taps from starting extra hide coroutines while the
        // helper is already visible.
        if (!helper.activeSelf)
        {
            helper.SetActive(true);
            StartCoroutine(hideHelper());
        }
    }

    void Update () {
	
	}
    /// <summary>
    /// Rebuilds the widgets from GameSetting, so it can be run after any change to level, ownership
    /// or selection; later steps override earlier ones, e.g. the start button shown for an unlocked
    /// player is hidden again when neither weapon is owned.
    /// </summary>
    public void updateData()
    {
        if (GameSetting.GetInstance().playerConfiguration.GetLevel() >= unlockLv)
        {
            maxEndlessSniperWaveLabel.gameObject.SetActive(true);
            unlockLabel.gameObject.SetActive(false);
            startBtn.SetActive(true);
        }
        else
        {
            startBtn.SetActive(false);
            maxEndlessSniperWaveLabel.gameObject.SetActive(false);
            unlockLabel.gameObject.SetActive(true);
        }
        // Index 0 clears both highlights; 1 and 2 highlight the Sniper or SVD background.
        if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex == 0)
        {
            sniperBg.gameObject.SetActive(false);
            svdBg.gameObject.SetActive(false);
        }
        if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex == 1)
        {
            sniperBg.gameObject.SetActive(true);
            svdBg.gameObject.SetActive(false);
        }
        if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex == 2)
        {
            sniperBg.gameObject.SetActive(false);
            svdBg.gameObject.SetActive(true);
        }
        // An owned weapon gets full colour, its stars and an upgrade icon that is hidden once it
        // is at top level; an unowned one is greyed to half alpha, loses its stars and shows a
        // lock icon.
        if(GameSetting.GetInstance().weaponWithName("Sniper").hasWeapon())
        {
            sniperSprite.color = Color.white;
            ws1.gameObject.SetActive(true);
            leftWeaponInfoSprite.spriteName = "endlessUpgrade";
            leftWeaponInfoSprite.gameObject.SetActive(true);
            if(GameSetting.GetInstance().weaponWithName("Sniper").isTopLevel)
            {
                leftWeaponInfoSprite.gameObject.SetActive(false);
            }
            
        }
        else
        {
            sniperSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            ws1.gameObject.SetActive(false);
            leftWeaponInfoSprite.spriteName = "endlessLock";
            leftWeaponInfoSprite.gameObject.SetActive(true);
        }
        if(GameSetting.GetInstance().weaponWithName("SVD").hasWeapon())
        {
            svdSprite.color = Color.white;
            ws2.gameObject.SetActive(true);
            rightWeaponInfoSprite.spriteName = "endlessUpgrade";
            rightWeaponInfoSprite.gameObject.SetActive(true);
            if (GameSetting.GetInstance().weaponWithName("SVD").isTopLevel)
            {
                rightWeaponInfoSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            svdSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            ws2.gameObject.SetActive(false);
            rightWeaponInfoSprite.spriteName = "endlessLock";
            rightWeaponInfoSprite.gameObject.SetActive(true);
        }
        if (!GameSetting.GetInstance().weaponWithName("Sniper").hasWeapon() && !GameSetting.GetInstance().weaponWithName("SVD").hasWeapon())
        {
            startBtn.SetActive(false);
        }

        int maxWave = GameSetting.GetInstance().playerConfiguration.maxEndlessSniperWave;
        maxEndlessSniperWaveLabel.text = GameSetting.GetInstance().wordManager.GetWord("uiEndlessSniper1")+ " " + maxWave;
        // Rounds up to the next multiple of 5 strictly above the best wave, which is where
        // EndlessSniperSFSM pays a milestone: maxWave 12 gives 15, so the rows show 15, 20 and 25;
        // maxWave 15 gives 20, 25, 30; 0 gives 5, 10, 15.
        int waveInMenu = (maxWave / 5 + 1) * 5;
        for (int i = 0; i < 3; i++)
        {
            rewards[i].updateData(waveInMenu+i*5,EndlessSniperSFSM.fWaveResource(waveInMenu+i*5),EndlessSniperSFSM.fWaveExp(waveInMenu+i*5));
        }
        ws1.setStar(GameSetting.GetInstance().weaponWithName("Sniper").maxLevel, GameSetting.GetInstance().weaponWithName("Sniper").level);
        ws2.setStar(GameSetting.GetInstance().weaponWithName("SVD").maxLevel, GameSetting.GetInstance().weaponWithName("SVD").level);

        // Runs last so that below unlockLv both info icons stay hidden even for owned weapons.
        if (GameSetting.GetInstance().playerConfiguration.GetLevel() < unlockLv)
        {
            rightWeaponInfoSprite.gameObject.SetActive(false);
            leftWeaponInfoSprite.gameObject.SetActive(false);
        }




    }

    
}
