/*
 * Drives the player in an endless sniper mode: health and body-armour points, hit feedback, scope
 * zoom, consumable items, and the zombie-environment values that zombies read. Damage arrives
 * through ApplyDamage or the left and right variants. Each one takes armour before health, feeds
 * the UI manager through OnHurt and OnUpdateHP, kicks the main camera with iTween, and calls Die
 * once health reaches zero. Item methods share one 0.5 second cooldown stamp, spend one unit from
 * the GameSetting pack and save it at once. Time freeze and head enlargement undo themselves
 * through coroutines. Start must run before damage or item calls, because it sets up the armour
 * values, the setting reference, the camera controller and the active weapon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Class for handling all the aiming
// as well as the controls of the character
public class EndlessSniperController : MonoBehaviour, IPlayerState, IStoryController, IZombieEnvironment
{
    #region attributes
    /// <summary>
    /// Duration passed to LevelLoadFade for the fade-in that Start spawns.
    /// </summary>
    public float fadeTime;
    public float hitPoints = 100;
    public float maximumHitPoints = 100;
    /// <summary>
    /// Health restored by one health item; with the default 100 and maximumHitPoints 100, one item
    /// always refills health completely.
    /// </summary>
    public int healthRecoverPoint = 100;
    public Color PainColor = new Color(0.75f, 0, 0, 0.5f);
    private const float THROW_ZOMBIE_TARGET_START_DISTANCE = 8;
    private const float THROW_ZOMBIE_TARGET_ANGLE = 20f;
    public EndlessSniperUIManager endlessSniperUIManager;
    public EndlessSniperSFSM endlessSniperSFSM;

    /// <summary>
    /// Game time before which no new pain sound may play; starting at -1 lets the very first hit
    /// play one.
    /// </summary>
    private float gotHitTimer = -1f;
    /// <summary>
    /// Running total of every damage amount received, including the part that armour absorbed;
    /// getDamageReceiveRate reads it.
    /// </summary>
    public float damageHasReceived;
    /// <summary>
    /// Current armour points; Start sets -1 when no vest is equipped, and any value at or below
    /// zero sends damage straight to hitPoints.
    /// </summary>
    public float proofPoints;
    /// <summary>
    /// Armour capacity of the last entry in the bullet-proof table, used as the denominator of the
    /// armour bar rate.
    /// </summary>
    public float maxmumProofPoints;
    /// <summary>
    /// Armour the equipped vest started with, or 0 without a vest; it enlarges the total in
    /// getDamageReceiveRate.
    /// </summary>
    public float currentMaxmumProofPoints;
    public float nonScopeFV;
    public float fvRate;

    /// <summary>
    /// Stamp for canAtmSound; it starts at 0, so the first true result comes once game time exceeds
    /// 5 seconds.
    /// </summary>
    private float lastAtmTime;
    public AudioSource audioSource;
    public AudioClip addHpAudio;

    public AudioClip timeFreezeAudio;
    public float timeFreezeDuration = 10;
    public AudioClip headLargenAudio;
    public float headLargenTime = 10;
    public AudioClip zombieAttractTargetAudio;

    public AudioSource musicSource;
    public AudioSource missionEffectSource;
    public AudioSource headShootSource;
    private float lastBurnTime;
    /// <summary>
    /// Shared cooldown stamp for every consumable (health, grenades, time freeze, head
    /// enlargement); any use blocks all of them for 0.5 s.
    /// </summary>
    public float lastUseItemTime;
    public EndlessSniperCameraKickBack endlessSniperCameraKickBack;
    public bool isHeadLarge = false;

    public AudioSource heartSource;
    public AudioClip painLittle;
    public AudioClip painBig;
    public AudioClip die;
    private EndlessSniperCameraController endlessSniperCameraController;

    public GameObject levelLoadFadeObj;
    public EndlessSniperWeaponBehavior[] endlessSniperWeaponBehaviors;
    public EndlessSniperWeaponBehavior currentEndlessSniperWeaponBehavior;
    public AudioClip[] scenMusic;
    public UserWeapon weapon;
    /// <summary>
    /// Zoom position from 0 (minFV) to 1 (maxFV) of the current weapon; it is kept when leaving the
    /// scope so re-entering restores the same zoom.
    /// </summary>
    float currentFv;

    public GameObject testObject;
    GameSetting setting;
    #endregion


    /// <summary>
    /// Shows the head-shot reward on the HUD and passes the same gold value to the state machine
    /// for scoring.
    /// </summary>
    public void addHeadShot(int gold)
    {
        this.endlessSniperUIManager.ShowHeadShot(gold);
        this.endlessSniperSFSM.addHeadShot(gold);
    }

    /// <summary>
    /// Handles a hit with no side given: locates the source for the HUD indicator, subtracts
    /// damage, plays a throttled pain sound, jolts the camera, and updates health UI and heartbeat.
    /// The hitPoints &gt; 0 guard makes hits after death do nothing, so Die runs once.
    /// </summary>
    public void ApplyDamage(Damage d)
    {
        float amount = d.damage;

        if (hitPoints > 0)
        {
            // Zombies report bodyPosition rather than their transform so the direction indicator
            // aims at the body; dog and flying attackers also trigger the bite overlay.
            if (d.target != null && d.target is Component)
            {
                if (d.target is FSMZombieAI)
                {
                    checkDamageSource(((FSMZombieAI)(d.target)).bodyPosition());
                }
                else
                {
                    checkDamageSource(((Component)(d.target)).transform.position);
                }
                if (d.target is FSMDogAI || d.target is FSMFlyZombieAI)
                {
                    ShowBit();
                }
            }

            int randomPainKickUpAmt = 0;
            int randomPainKickSideAmt = 0;

           
            // Armour absorbs the whole hit while it lasts, and any excess is dropped rather than
            // carried into health. For example, 20 armour hit for 35 leaves armour at 0 and health
            // unchanged; the next hit goes to health.
            if (proofPoints > 0)
            {
                proofPoints -= amount;

                if (proofPoints < 0)
                {
                    proofPoints = 0;
                }
            }
            else
            {
                hitPoints -= amount;
            }

            damageHasReceived += amount;
            // Health as a whole percentage, truncated: 45.7 of 100 gives 45.
            OnHurt((int)((hitPoints / maximumHitPoints) * 100));

            // Pain sounds are throttled by gotHitTimer to one per 0.5–0.75 s. The big cry plays
            // when health is below 40 or the single hit exceeds 30; the timer still advances when
            // sound is off.
            if (Time.time > gotHitTimer)
            {
                if (painBig != null && painLittle != null)
                {
                    if (hitPoints < 40 || amount > 30)
                    {
                        if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                        {
                            AudioSource.PlayClipAtPoint(painBig, Camera.main.transform.position);
                        }
                        gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
                    }
                    else
                    {
                        if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                        {
                            AudioSource.PlayClipAtPoint(painLittle, Camera.main.transform.position);
                        }
                        gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
                    }
                }
            }

            // camera kicking back
            randomPainKickUpAmt = UnityEngine.Random.Range(100, -100);
            // The pair of checks pushes small magnitudes out to ±50, so the kick is 50–100 degrees
            // either way (23 becomes 50, -12 becomes -50, 80 stays); only an exact 0 stays 0.
            if (randomPainKickUpAmt < 50 && randomPainKickUpAmt > 0)
            {
                randomPainKickUpAmt = 50;
            }
            if (randomPainKickUpAmt < 0 && randomPainKickUpAmt > -50)
            {
                randomPainKickUpAmt = -50;
            }

            // Sideways kick uses the same rule over ±70, giving 50–70 degrees unless the draw is
            // 0.
            randomPainKickSideAmt = UnityEngine.Random.Range(70, -70);
            if (randomPainKickSideAmt < 50 && randomPainKickSideAmt > 0)
            {
                randomPainKickSideAmt = 50;
            }
            if (randomPainKickSideAmt < 0 && randomPainKickSideAmt > -50)
            {
                randomPainKickSideAmt = -50;
            }

            // The kick target is only reached 8% of the way by the Slerp, so a 50 degree offset
            // yields roughly a 4 degree jolt tweened over 0.2 s.
            Quaternion painKickRotation = Quaternion.Euler(Camera.main.transform.localRotation.eulerAngles - new Vector3(randomPainKickUpAmt, randomPainKickSideAmt, 0));

            object[] args = new object[] {
                "rotation",
                Quaternion.Slerp(Camera.main.transform.localRotation, painKickRotation, 0.08f).eulerAngles,
                "islocal",
                true,
                "time",
                0.2f,
                "easetype",
                iTween.EaseType.easeOutQuint
            };

            iTween.RotateTo(Camera.main.gameObject, iTween.Hash(args));

            // death state
            if (hitPoints <= 0)
            {
                // Die disables this component and the others under the player, but this method
                // still finishes the HP and heartbeat updates below.
                Die();
            }

            OnUpdateHP(hitPoints / maximumHitPoints, proofPoints / maxmumProofPoints);
            // Heartbeat loops only while alive and under 30% health. Any other state, including
            // death and healing above 30%, stops it.
            if ((hitPoints / maximumHitPoints) < 0.3f && hitPoints > 0)
            {
                if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                {
                    heartSource.Play();
                }
            }
            else
            {
                {
                    heartSource.Stop();
                } 
            }

        }


    }

    /// <summary>
    /// Hit from the left: same handling as ApplyDamage, but the camera jolts toward a fixed side.
    /// </summary>
    public void ApplyDamageFromLeft(Damage d)
    {
        this.ApplyDamageV2 (d, true);
    }

     

    public void ApplyDamageFromRight(Damage d)
    {
       this.ApplyDamageV2 (d, false);
    }


    /// <summary>
    /// Same pipeline as ApplyDamage with a side-directed camera kick. This path does not trigger
    /// the bite overlay for dogs or flying zombies.
    /// </summary>
    public void ApplyDamageV2 (Damage d , bool isLeftAttack ) {

        float amount = d.damage;
        if (hitPoints > 0)
        {
            if (d.target != null && d.target is Component)
            {
                if (d.target is FSMZombieAI)
                {
                    checkDamageSource(((FSMZombieAI)(d.target)).bodyPosition());
                }
                else
                {
                    checkDamageSource(((Component)(d.target)).transform.position);
                }
            }
            int randomPainKickUpAmt = 0;
            int randomPainKickSideAmt = 0;

            if (proofPoints > 0)
            {
                proofPoints -= amount;

                if (proofPoints < 0)
                {
                    proofPoints = 0;
                }
            }
            else
            {
                hitPoints -= amount;
            }

            damageHasReceived += amount;
            OnHurt ((int)((hitPoints / maximumHitPoints) * 100));

            if (Time.time > gotHitTimer)
            {
                if (painBig != null && painLittle != null)
                {
                    if (hitPoints < 40 || amount > 30)
                    {
                        if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                        {
                            AudioSource.PlayClipAtPoint(painBig, Camera.main.transform.position);
                        }
                        gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
                    }
                    else
                    {
                        if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                        {
                            AudioSource.PlayClipAtPoint(painLittle, Camera.main.transform.position);
                        }
                        gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
                    }
                }
            }

            // camera kicking back
            randomPainKickUpAmt = UnityEngine.Random.Range(100, -100);
            if (randomPainKickUpAmt < 50 && randomPainKickUpAmt > 0)
            {
                randomPainKickUpAmt = 50;
            }
            if (randomPainKickUpAmt < 0 && randomPainKickUpAmt > -50)
            {
                randomPainKickUpAmt = -50;
            }

            randomPainKickSideAmt = UnityEngine.Random.Range(70, -70);
            if (randomPainKickSideAmt < 50 && randomPainKickSideAmt > 0)
            {
                randomPainKickSideAmt = 50;
            }
            if (randomPainKickSideAmt < 0 && randomPainKickSideAmt > -50)
            {
                randomPainKickSideAmt = -50;
            }

            // The earlier random kick values are replaced here. Upward kick is 0 to 50 degrees; a
            // right-side hit turns the view by 50–70 one way and a left-side hit by 50–70 the
            // other.
            if (!isLeftAttack) {
                randomPainKickUpAmt = UnityEngine.Random.Range(0, -50);
                randomPainKickSideAmt = UnityEngine.Random.Range(70, 50);
            } else {
                randomPainKickUpAmt = UnityEngine.Random.Range(0, -50);
                randomPainKickSideAmt = UnityEngine.Random.Range(-70,-50);
            }


            Quaternion painKickRotation = Quaternion.Euler(Camera.main.transform.localRotation.eulerAngles - new Vector3(randomPainKickUpAmt, randomPainKickSideAmt, 0));

            object[] args = new object[] {
                "rotation",
                Quaternion.Slerp(Camera.main.transform.localRotation, painKickRotation, 0.08f).eulerAngles,
                "islocal",
                true,
                "time",
                0.2f,
                "easetype",
                iTween.EaseType.easeOutQuint
            };

            iTween.RotateTo(Camera.main.gameObject, iTween.Hash(args));

            // death state
            if (hitPoints <= 0)
            {
                Die();
            }

            OnUpdateHP(hitPoints / maximumHitPoints, proofPoints / maxmumProofPoints);

            if ((hitPoints / maximumHitPoints) < 0.3f && hitPoints > 0)
            {
                if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                {
                    heartSource.Play();
                }
            }
            else
            {
                {
                    heartSource.Stop();
                }
            }
        }



    }

    /// <summary>
    /// Rate limiter for an ambient sound: returns true at most once per 5 s of game time and stamps
    /// the time only when it grants. Called at 3 s with stamp 0 it returns false.
    /// </summary>
    public bool canAtmSound()
    {
        if ((Time.time - lastAtmTime) > 5.0f)
        {
            lastAtmTime = Time.time;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same limiter with a 2 second window for the burn sound.
    /// </summary>
    public bool canGetBurnSound()
    {
        if ((Time.time - lastBurnTime) > 2.0f)
        {
            lastBurnTime = Time.time;
            return true;
        }
        return false;
    }


    /// <summary>
    /// Tweens the camera back to the unscoped field of view over 0.3 s. It keeps the kick-back
    /// script's base FOV in step so recoil returns to the right value, and zeroes the camera
    /// controller's zoom rate.
    /// </summary>
    public void changeToNonScopeMode()
    {
        TweenFOV.Begin(Camera.main.gameObject, 0.3f, nonScopeFV);
        endlessSniperCameraKickBack.fov = nonScopeFV;
        if (endlessSniperCameraController != null)
        {
            endlessSniperCameraController.fvRate = 0;
        }
    }

    public void changeToScopeMode()
    {
        // Rebuilds the scoped FOV from the remembered zoom fraction; with minFV 10, maxFV 30 and
        // currentFv 0.25 it tweens to 15.
        float fv = Mathf.Lerp(currentEndlessSniperWeaponBehavior.minFV, currentEndlessSniperWeaponBehavior.maxFV, currentFv);
        TweenFOV.Begin(Camera.main.gameObject, 0.3f, fv);
        endlessSniperCameraKickBack.fov = fv;
        if (endlessSniperCameraController != null)
        {
            endlessSniperCameraController.fvRate = currentFv;
        }
    }

    /// <summary>
    /// Turns an attack position into the angle of the HUD damage indicator, only when the source is
    /// more than 20 degrees off the view centre horizontally or vertically.
    /// </summary>
    private void checkDamageSource(Vector3 sourcePosition)
    {
        // The direction is taken in camera-local space, so x is right, y is up and z is forward
        // regardless of where the player looks.
        Vector3 d = Camera.main.transform.InverseTransformDirection(sourcePosition - Camera.main.transform.position);
        Vector3 angles = Quaternion.FromToRotation(d, new Vector3(0, 0, 1)).eulerAngles;
        // Euler angles come back in 0–360; folding values over 180 gives the absolute deviation,
        // so 350 becomes 10 and passes the 20 degree check.
        if (angles.x > 180)
        {
            angles.x = 360 - angles.x;
        }
        if (angles.y > 180)
        {
            angles.y = 360 - angles.y;
        }
        if (angles.x > 20 || angles.y > 20)
        {
            // Maps the on-screen direction to an indicator angle. Source straight above gives 0,
            // to the right gives -90, to the left gives 90, and below gives -180 (90 mirrored to
            // 270, then 270-90 negated).
            float angle = Vector3.Angle(Vector3.left, new Vector3(d.x, d.y, 0));
            if (d.y < 0)
            {
                angle = 360 - angle;
            }
            angle -= 90;
            angle = -angle;
            Debug.Log("checkDamageSource:" + d);
            GotHurt(angle);
        }
        // Draws a blue debug line from the source to the camera for 3 s, whether or not the
        // indicator was shown.
        Debug.DrawLine(sourcePosition, Camera.main.transform.position, Color.blue, 3);
    }

    /// <summary>
    /// Orders vectors by their y component ascending; zombieEularOutFOV sorts with it.
    /// </summary>
    public static int compareVector3(Vector3 v1, Vector3 v2)
    {
        return v1.y.CompareTo(v2.y);
    }

    /// <summary>
    /// Reads ammo from the active weapon behaviour, which Start must have chosen.
    /// </summary>
    public int currentAmmo()
    {
        return currentEndlessSniperWeaponBehavior.ammo;
    }

    /// <summary>
    /// Plays the death cry, spawns the fade object, tells the object named "Story" that the mission
    /// failed, freezes player scripts and starts the fall animation.
    /// </summary>
    private void Die()
    {
        if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
        {
            AudioSource.PlayClipAtPoint(die, Camera.main.transform.position);
        }
        GameObject levelLoadFadeObject = (Instantiate(levelLoadFadeObj)) as GameObject;


        GameObject.Find("Story").SendMessage("OnMissionFailed");

        // Every MonoBehaviour under the player, including this one, is disabled so input and
        // weapons stop. iTween instances are skipped because the death camera motion runs through
        // them.
        foreach (Component conponent in this.transform.gameObject.GetComponentsInChildren<MonoBehaviour>())
        {
            MonoBehaviour behaviour = conponent as MonoBehaviour;
            if (behaviour != null && !(behaviour is iTween))
            {
                behaviour.enabled = false;
            }

        }
        // Disabling a component does not stop coroutines in Unity, so playDieAnime runs on this
        // disabled controller.
        StartCoroutine(playDieAnime());
        endlessSniperUIManager.hideEndlessSniper();
    }

    /// <summary>
    /// Finds a point ahead of the player on the horizontal plane. It returns the first "World
    /// Collision" hit within 8 units, or otherwise a point along the flattened forward vector.
    /// </summary>
    private Vector3 findEmptyPosition()
    {
        Vector3 p;

        RaycastHit hit;
        float range = THROW_ZOMBIE_TARGET_START_DISTANCE;
        FPSPlayer player = this.transform.GetComponentInChildren<FPSPlayer>();
        Vector3 director = player.transform.rotation * new Vector3(0, 0, 1); ;
        // Zeroing y without renormalising shortens the fallback offset when the player looks up or
        // down: looking 60 degrees down leaves a length of 0.5, so the point lands 4 units away
        // instead of 8.
        director.y = 0;
        Debug.Log("director:" + director);
        Ray ray = new Ray(player.transform.position, director);
        if (Physics.Raycast(ray, out hit, range,1<<LayerMask.NameToLayer("World Collision")))
        {
            p = hit.point;
            Debug.Log("HERE11111");
            return p;
        }

        p = player.transform.position + (director * THROW_ZOMBIE_TARGET_START_DISTANCE);
        Debug.Log("HERE22222");
        return p;

    }

    public void Fire()
    {
        if (currentEndlessSniperWeaponBehavior != null)
        {
            currentEndlessSniperWeaponBehavior.Fire();
        }
    }

    /// <summary>
    /// Damage taken as a truncated percentage of health plus starting armour: 150 damage with 100
    /// health and 50 armour gives 100.
    /// </summary>
    public int getDamageReceiveRate()
    {
        return (int)((damageHasReceived) / (maximumHitPoints + currentMaxmumProofPoints) * 100);
    }

    public int getHp()
    {
        return (int)hitPoints;
    }

    public float goldRate()
    {
    
        return 1;
    }

    public void GotHurt(float angle)
    {
        this.endlessSniperUIManager.GotHurt(angle);
    }

    /// <summary>
    /// Exact equality works because HealPlayer clamps to maximumHitPoints exactly.
    /// </summary>
    public bool IsHpFull()
    {
        return hitPoints == maximumHitPoints;
    }

    /// <summary>
    /// Heals only a living player, capping at maximumHitPoints (90 health healed by 30 gives 100),
    /// then refreshes the bars and heartbeat the same way damage does.
    /// </summary>
    public void HealPlayer(float healAmt)
    {
        if (hitPoints > 0)
        {
            if ((hitPoints + healAmt) > maximumHitPoints)
            {
                hitPoints = maximumHitPoints;
            }
            else
            {
                hitPoints += healAmt;
            }
            OnUpdateHP(hitPoints / maximumHitPoints, proofPoints / maxmumProofPoints);
            if ((hitPoints / maximumHitPoints) < 0.3f && hitPoints > 0)
            {
                if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                {
                    heartSource.Play();
                }
            }
            else
            {
                heartSource.Stop();
            }
        }
    }

    /// <summary>
    /// Uses one health item if the shared cooldown has passed and the pack holds one. When health
    /// is already full it returns before playing sound, stamping the cooldown or spending the item.
    /// </summary>
    public void healthRecover()
    {
        if ((Time.time - lastUseItemTime) >= 0.5f)
        {
            if (setting.GetPackItem(setting.weaponConfiguration.healthRecover.id) != null && setting.GetPackItem(setting.weaponConfiguration.healthRecover.id).num > 0)
            {
                if (IsHpFull())
                {
                    return;
                }
                if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                {
                    audioSource.PlayOneShot(addHpAudio);
                }
                lastUseItemTime = Time.time;
                HealPlayer(healthRecoverPoint);
                UserPack.PackItem item = setting.GetPackItem(setting.weaponConfiguration.healthRecover.id);
                // The pack entry is changed in place and saved at once, so the count persists even
                // if the session ends early.
                item.num--;
                setting.save();
            }
        }
    }

    /// <summary>
    /// Checks whether any Zombie-tagged object stands within 0.5 units on both axes of a ground
    /// point; the vector's x maps to world x and its y to world z.
    /// </summary>
    private bool isPositionInZombieRange(Vector2 position)
    {
        float range = 0.5f;
        GameObject[] zombiesO = GameObject.FindGameObjectsWithTag("Zombie");
        Debug.Log("Checking zombies:" + zombiesO.Length);
        List<GameObject> zombies = new List<GameObject>(zombiesO);
        List<GameObject> remover = new List<GameObject>();
        foreach (GameObject go in zombies)
        {
            if (Mathf.Abs(go.transform.position.x - position.x) > range ||
                Mathf.Abs(go.transform.position.z - position.y) > range)
            {
                remover.Add(go);
            }
        }

        foreach (GameObject go in remover)
        {
            zombies.Remove(go);
        }

        return zombies.Count > 0;
    }

    public void OnAim()
    {

    }

    /// <summary>
    /// Resumes time and restores music to a fixed 0.8 volume, whatever the volume was before
    /// OnPause.
    /// </summary>
    public void OnContinue()
    {
        Time.timeScale = 1;
        musicSource.volume = 0.8f;
    }

    public void OnGameExit()
    {
        currentEndlessSniperWeaponBehavior.saveWeaponAmmo();
    }

    public void OnHurt(int hp)
    {
        endlessSniperUIManager.OnHurt(hp);
    }

    public void OnPause()
    {
        Debug.Log("OnPause:" + Time.timeScale);
        // A time scale of 0 also freezes WaitForSeconds, so the freeze and enlargement timers
        // pause with the game.
        Time.timeScale = 0;
        musicSource.volume = 0;

    }

    public void OnReload()
    {
        currentEndlessSniperWeaponBehavior.reload();
    }

    public void OnReloadUI(float duration)
    {
        endlessSniperUIManager.OnReloadUI(duration);
    }

    public void OnStartFire()
    {
        Fire();
    }

    public void OnStartReloading(float time)
    {

    }

    public void OnStopFire()
    {

    }

    public void OnUpdateAmmo(int ammo, int max, bool isInfinity, bool hasGoldenClip)
    {
        endlessSniperUIManager.OnUpdateAmmo(ammo, max, isInfinity, hasGoldenClip);
    }

    /// <summary>
    /// Called with a 0–1 zoom fraction. It sets the FOV immediately without tweening, stores the
    /// fraction for changeToScopeMode, and syncs the kick-back base FOV and the camera controller
    /// rate.
    /// </summary>
    public void OnUpdateFV(float fv)
    {
        currentFv = fv;
        Camera.main.fieldOfView = Mathf.Lerp(currentEndlessSniperWeaponBehavior.minFV, currentEndlessSniperWeaponBehavior.maxFV, currentFv);
        endlessSniperCameraKickBack.fov = Camera.main.fieldOfView;
        if (endlessSniperCameraController != null)
        {
            endlessSniperCameraController.fvRate = currentFv;
        }
    }

    public void OnUpdateHP(float healthRate, float proofRate)
    {

        endlessSniperUIManager.OnUpdateHp(healthRate, proofRate);
    }

    public void OnUpdateWave(int wave)
    {
        endlessSniperUIManager.updateWave(wave);
    }

    /// <summary>
    /// Clears the decoy target and fires the handle so zombies subscribed through
    /// IZombieEnvironment can pick a new target.
    /// </summary>
    public void OnZombieAttractTargetDie()
    {
        zombieAttractTarget = null;
        if (updateZombieTargetHandle != null)
        {
            updateZombieTargetHandle();
        }
        
    }
    /// <summary>
    /// Death camera: after 0.5 s the camera sinks 1.5 units and slides 1.5 units along world z to a
    /// random side over 1.5 s. Halfway through the slide it also tilts to a local (-40, 0, ±100)
    /// over 1 s, so the two tweens overlap.
    /// </summary>
    IEnumerator playDieAnime()
    {
        int painKickUpAmt = 0;
        int painKickSideAmt = 0;

        // camera kicking back
        painKickUpAmt = UnityEngine.Random.Range(100, -100);
        if (painKickUpAmt < 50 && painKickUpAmt > 0)
        {
            painKickUpAmt = 50;
        }
        if (painKickUpAmt < 0 && painKickUpAmt > -50)
        {
            painKickUpAmt = -50;
        }

        painKickSideAmt = UnityEngine.Random.Range(100, -100);
        if (painKickSideAmt < 50 && painKickSideAmt > 0)
        {
            painKickSideAmt = 50;
        }
        if (painKickSideAmt < 0 && painKickSideAmt > -50)
        {
            painKickSideAmt = -50;
        }

        yield return new WaitForSeconds(0.5f);
        // r is 1 or -1 (integer Range excludes 2) and picks both the slide direction and the roll
        // direction so they match.
        float r = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
        object[] args = new object[] {
            "position",
            Camera.main.transform.position + new Vector3(0, -1.5f, 1.5f * r),
            "time",
            1.5f,
            "easetype",
            iTween.EaseType.easeInQuad
        };
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash(args));
        yield return new WaitForSeconds(0.5f);

        object[] args2 = new object[] {
            "rotation",
            new Vector3(-40,0,100 * r),
            "islocal",
            true,
            "time",
            1.0f,
            "easetype",
            iTween.EaseType.easeInQuad
        };
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash(args2));
        Debug.Log("Die Anime:" + Camera.main.gameObject.name);
    }

    /// <summary>
    /// Fades music to volume 0 over 0.5 s if it is audible, then plays the fail clip loaded from
    /// Resources when sound is enabled.
    /// </summary>
    void playFailSound()
    {
        if (musicSource.volume > 0)
        {
            iTween.AudioTo(musicSource.gameObject, 0, 1, 0.5f);
        }
        if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
        {
            missionEffectSource.PlayOneShot((Resources.Load("audio/fail", typeof(AudioClip))) as AudioClip);
        }
    }

    /// <summary>
    /// Ends head enlargement after headLargenTime seconds; useHeadLargen refuses a second use until
    /// this clears the flag.
    /// </summary>
    IEnumerator recoverZombieHeadLarger()
    {
        yield return new WaitForSeconds(this.headLargenTime);
        this.isHeadLarge = false;
    }

    /// <summary>
    /// Restores normal zombie speed after timeFreezeDuration seconds and notifies subscribers so
    /// zombies pick up the change.
    /// </summary>
    IEnumerator recoverZombieMotionSpeed()
    {
        yield return new WaitForSeconds(this.timeFreezeDuration);
        zombieMotionSpeed = 1f;
        if (updatezombieMotionSpeedHandle != null)
        {
            updatezombieMotionSpeedHandle();
        }

    }

 

    public void ShowBit()
    {
        this.endlessSniperUIManager.ShowBit();
    }

    public void ShowFailEffect()
    {

    }

    public void showWarningWord(string word)
    {
        endlessSniperUIManager.showWarningWord(word);
    }
    public void SplashBlood()
    {
        endlessSniperUIManager.GetComponent<SplashBloodController>().SplashBlood();
    }

    /// <summary>
    /// Chooses the weapon from settings (index 2 is "SVD", anything else "Sniper"), sets up armour
    /// from the equipped vest, starts the fade-in and music, and activates only the matching weapon
    /// object. It also resets the environment values zombies read.
    /// </summary>
    void Start()
    {
        string weaponName = "Sniper";
        if (GameSetting.GetInstance().playerConfiguration.endlessSniperWeaponIndex == 2)
        {
            weaponName = "SVD";
        }
        weapon = GameSetting.GetInstance().weaponWithName(weaponName);
        proofPoints = -1;
        // The last table entry sets the armour bar scale, so a weaker vest shows a partly filled
        // bar: 50 armour against a top vest of 200 shows 25%.
        maxmumProofPoints = GameSetting.GetInstance().weaponConfiguration.bulletProofs[GameSetting.GetInstance().weaponConfiguration.bulletProofs.Length - 1].hp;
        string bulletProofId = GameSetting.GetInstance().playerConfiguration.bulletProof.itemId;
        // An empty item id means no vest, leaving proofPoints at -1. When several entries share
        // the id, the last match wins.
        if (bulletProofId.Length > 0)
        {
            foreach (WeaponConfiguration.BulletProof bulletProof in GameSetting.GetInstance().weaponConfiguration.bulletProofs)
            {
                if (bulletProof.id == bulletProofId)
                {
                    proofPoints = bulletProof.hp;
                }
            }
        }
        if (proofPoints > 0)
        {
            currentMaxmumProofPoints = proofPoints;
        }
        else
        {
            currentMaxmumProofPoints = 0;
        }

        GameObject levelLoadFadeObject = (Instantiate(this.levelLoadFadeObj)) as GameObject;
        levelLoadFadeObject.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, fadeTime, true);

        damageHasReceived = 0;
        zombieMotionSpeed = 1;
        headLargenRate = 1;
       
        endlessSniperCameraController = GetComponent<EndlessSniperCameraController>();
        setting = GameSetting.GetInstance();
        isHeadLarge = false;
        // audioSource is replaced by the AudioSource on this GameObject, overriding whatever was
        // assigned in the Inspector.
        audioSource = this.audio;

        musicSource.clip = scenMusic[UnityEngine.Random.Range(0, scenMusic.Length)];
        updateMusicState();
        for (int i = 0; i < endlessSniperWeaponBehaviors.Length; i++)
        {
            EndlessSniperWeaponBehavior weaponBehavior = endlessSniperWeaponBehaviors[i];
            // Weapon objects are matched by GameObject name against the configured weapon name;
            // the match becomes the active behaviour and every other object is deactivated.
            if (weaponBehavior.gameObject.name == weapon.name)
            {
                currentEndlessSniperWeaponBehavior = weaponBehavior;
                weaponBehavior.gameObject.SetActive(true);
                Debug.Log("active weapon:" + weapon.name);
            }
            else
            {
                weaponBehavior.gameObject.SetActive(false);
            }
        }

        endlessSniperUIManager.OnChangeWeapon(weapon.name);
        OnUpdateHP(hitPoints / maximumHitPoints, proofPoints / maxmumProofPoints);
        Camera.main.fieldOfView = nonScopeFV;
        endlessSniperCameraKickBack.fov = Camera.main.fieldOfView;

        endlessSniperUIManager.updateData();
    }

    /// <summary>
    /// Throws a burn grenade if the cooldown passed and one is in the pack. The item is spent and
    /// saved before the prefab is spawned. The grenade appears one unit right and up from the
    /// player with random spin and is pushed along the "FPS Weapons" object's orientation.
    /// </summary>
    public void throwBurnGrenade()
    {
        if ((Time.time - lastUseItemTime) >= 0.5f)
        {
            if (setting.GetPackItem(setting.weaponConfiguration.burnGrenade.id) != null && setting.GetPackItem(setting.weaponConfiguration.burnGrenade.id).num > 0)
            {
                lastUseItemTime = Time.time;
                // throw a grenade
                UserPack.PackItem item = setting.GetPackItem(setting.weaponConfiguration.burnGrenade.id);
                item.num--;
                setting.save();

                GameObject clone = (GameObject)Instantiate(Resources.Load("Prefabs/grenades_3"), transform.position + transform.rotation * new Vector3(1, 1, 0), UnityEngine.Random.rotation);
                clone.GetComponent<BurnGrenade>().damage = setting.weaponConfiguration.burnGrenade.damage;
                clone.SetActive(true);
                GameObject FPSWeapon = GameObject.Find("FPS Weapons");
                if (FPSWeapon == null)
                {
                    Debug.LogError("cannot find BoxColliderect");
                }

                Vector3 originalF = new Vector3(0, 300, 2000);

                // Flight-time estimate with upward force 300 and a coefficient of 20: at weapon
                // height 0 it gives 0.3 + sqrt(9 + 100)/10 ≈ 1.34. The sideways component is then
                // -(1/1.34)/0.02 ≈ -37, so a longer estimated flight gives a smaller sideways
                // push.
                float time = originalF.y * 0.001f + Mathf.Sqrt(Mathf.Pow((0.01f * originalF.y), 2) + THROW_ZOMBIE_TARGET_ANGLE * (5 + FPSWeapon.transform.position.y)) / 10;
                originalF.x = -(1 / time) / 0.02f;
                Vector3 f = FPSWeapon.transform.rotation * originalF;
                Debug.Log("orignalF :" + originalF.x+" "+time);
                clone.rigidbody.AddForce(f);
            }
        }
    }

    /// <summary>
    /// Same throw as the burn grenade with the high-grenade prefab and damage; the force uses the
    /// same 300 upward component.
    /// </summary>
    public void throwHighGrenade()
    {
        if ((Time.time - lastUseItemTime) >= 0.5f)
        {
            if (setting.GetPackItem(setting.weaponConfiguration.highGrenade.id) != null && setting.GetPackItem(setting.weaponConfiguration.highGrenade.id).num > 0)
            {
                lastUseItemTime = Time.time;
                // throw a grenade
                UserPack.PackItem item = setting.GetPackItem(setting.weaponConfiguration.highGrenade.id);
                item.num--;
                setting.save();

                GameObject clone = (GameObject)Instantiate(Resources.Load("Prefabs/grenades_2"), transform.position + transform.rotation * new Vector3(1, 1, 0), UnityEngine.Random.rotation);
                clone.GetComponent<HighGrenade>().damage = setting.weaponConfiguration.highGrenade.damage;
                clone.SetActive(true);
                GameObject FPSWeapon = GameObject.Find("FPS Weapons");
                if (FPSWeapon == null)
                {
                    Debug.LogError("cannot find BoxColliderect");
                }

                Vector3 originalF = new Vector3(0, 300, 2000);

                float time = originalF.y * 0.001f + Mathf.Sqrt(Mathf.Pow((0.01f * originalF.y), 2) + THROW_ZOMBIE_TARGET_ANGLE * (5 + FPSWeapon.transform.position.y)) / 10;
                originalF.x = -(1 / time) / 0.02f;
                Vector3 f = FPSWeapon.transform.rotation * originalF;
                Debug.Log("orignalF :" + originalF.x + " " + time);
                clone.rigidbody.AddForce(f);
            }
        }
    }

    /// <summary>
    /// Normal grenade throw. lockUserBehaviour always returns false here, so only the cooldown and
    /// pack count gate it.
    /// </summary>
    public void throwNormalGrenade()
    {
        if ((Time.time - lastUseItemTime) >= 0.5f)
        {
            GameSetting setting = GameSetting.GetInstance();
            if (!lockUserBehaviour)
            {
                if (setting.GetPackItem(setting.weaponConfiguration.normalGrenade.id) != null && setting.GetPackItem(setting.weaponConfiguration.normalGrenade.id).num > 0)
                {

                    lastUseItemTime = Time.time;
                    // throw a grenade
                    UserPack.PackItem item = setting.GetPackItem(setting.weaponConfiguration.normalGrenade.id);
                    item.num--;
                    setting.save();

                    GameObject clone = (GameObject)Instantiate(Resources.Load("Prefabs/grenades_1"), transform.position + transform.rotation * new Vector3(1, 1, 0), UnityEngine.Random.rotation);
                    clone.GetComponent<Grenade>().damage = setting.weaponConfiguration.normalGrenade.damage;
                    clone.SetActive(true);
                    GameObject FPSWeapon = GameObject.Find("FPS Weapons");
                    if (FPSWeapon == null)
                    {
                        Debug.LogError("cannot find BoxColliderect");
                    }

                    // Upward force is only 30 here, giving a flatter throw: at height 0 the time
                    // is 0.03 + sqrt(0.09 + 100)/10 ≈ 1.03, so the sideways component is about
                    // -48.5.
                    Vector3 originalF = new Vector3(0, 30, 2000);

                    float time = originalF.y * 0.001f + Mathf.Sqrt(Mathf.Pow((0.01f * originalF.y), 2) + THROW_ZOMBIE_TARGET_ANGLE * (5 + FPSWeapon.transform.position.y)) / 10;
                    originalF.x = -(1 / time) / 0.02f;
                    Vector3 f = FPSWeapon.transform.rotation * originalF;
                    Debug.Log("orignalF :" + originalF.x + " " + time);
                    clone.rigidbody.AddForce(f);
                }
            }
        }
    }

    public void throwSelfDestructTarget()
    {
    }

    /// <summary>
    /// Slows zombies to 40% speed for timeFreezeDuration seconds. While a freeze is active (speed
    /// below 1) the call returns without spending an item or stamping the cooldown, so freezes
    /// never stack.
    /// </summary>
    public void timeFreeze()
    {
        if ((Time.time - lastUseItemTime) >= 0.5f)
        {
            if (!lockUserBehaviour)
            {
                if (setting.GetPackItem(setting.weaponConfiguration.timeFreeze.id) != null && setting.GetPackItem(setting.weaponConfiguration.timeFreeze.id).num > 0)
                {
                    if (zombieMotionSpeed < 1)
                    {
                        return;
                    }
                    if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                    {
                        audioSource.PlayOneShot(timeFreezeAudio);
                    }
                    lastUseItemTime = Time.time;
                    zombieMotionSpeed = 0.4f;
                    StartCoroutine(recoverZombieMotionSpeed());
                    // Zombies are told through the handle right away, and recoverZombieMotionSpeed
                    // notifies them again when speed returns to 1.
                    if (updatezombieMotionSpeedHandle != null)
                    {
                        updatezombieMotionSpeedHandle();
                    }
                    UserPack.PackItem item = setting.GetPackItem(setting.weaponConfiguration.timeFreeze.id);
                    item.num--;
                    setting.save();
                }
            }
        }
    }

    void Update()
    {


    }

    /// <summary>
    /// Plays music only when the setting allows and it is not already playing, so calling this
    /// again does not restart the track; turning music off stops it.
    /// </summary>
    public void updateMusicState()
    {
        if (GameSetting.GetInstance().playerConfiguration.isMusicOn)
        {
            if (!musicSource.isPlaying)
            {
                musicSource.Play();
            }
        }
        else
        {
            musicSource.Stop();
        }
    }

    public void updateWeaponAmmo()
    {
        currentEndlessSniperWeaponBehavior.updateWeaponAmmo();
    }

    /// <summary>
    /// Turns on head enlargement for headLargenTime seconds, at most one active at a time; the
    /// isHeadLarge flag is the shared state and the coroutine clears it.
    /// </summary>
    public void useHeadLargen()
    {
        if ((Time.time - lastUseItemTime) >= 0.5f)
        {
            if (!lockUserBehaviour)
            {
                if (isHeadLarge == false)
                {
                    if (setting.GetPackItem(setting.weaponConfiguration.headLargen.id) != null && setting.GetPackItem(setting.weaponConfiguration.headLargen.id).num > 0)
                    {
                        if (GameSetting.GetInstance().playerConfiguration.isSoundOn)
                        {
                            audioSource.PlayOneShot(headLargenAudio);
                        }

                        lastUseItemTime = Time.time;

                        StartCoroutine(recoverZombieHeadLarger());
                        isHeadLarge = true;
                        UserPack.PackItem item = setting.GetPackItem(setting.weaponConfiguration.headLargen.id);
                        item.num--;
                        setting.save();
                    }

                }
            }
        }

    }

    /// <summary>
    /// Returns the rotation Euler angles of every living zombie outside the horizontal view band,
    /// sorted by y ascending. The result is null as soon as one living zombie is inside the band.
    /// With no living zombies it returns an empty array.
    /// </summary>
    public Vector3[] zombieEularOutFOV()
    {
        GameObject[] zombiesO = GameObject.FindGameObjectsWithTag("Zombie");
        List<GameObject> zombies = new List<GameObject>(zombiesO);

        List<Vector3> outZombies = new List<Vector3>();
        foreach (GameObject go in zombies)
        {
            // Every Zombie-tagged object must carry FSMZombieAI, otherwise this read throws.
            if (go.GetComponent<FSMZombieAI>().isLive)
            {
                // The rotation from the zombie direction to the camera forward has a y angle near
                // 0 or 360 for zombies ahead. With FOV 60, y from 55 to 305 counts as outside, and
                // anything else means a zombie is in view.
                Quaternion q = Quaternion.FromToRotation(go.transform.position - Camera.main.transform.position, Camera.main.transform.rotation * new Vector3(0, 0, 1));
                if (q.eulerAngles.y >= (Camera.main.fieldOfView - 5) && q.eulerAngles.y <= (360 - Camera.main.fieldOfView + 5))
                {
                    outZombies.Add(q.eulerAngles);
                }
                else
                {
                    return null;
                }
            }
        }
        outZombies.Sort(compareVector3);
        return outZombies.ToArray();

    }
    #region IStoryController implementation

    /// <summary>
    /// No story object in this mode; always null.
    /// </summary>
    public GameObject currentStoryGameObject
    {
        get
        {
            return null;
        }
    }

    #endregion

    #region IPlayerState implementation
    /// <summary>
    /// Reads the player's world position; assignments are ignored.
    /// </summary>
    public Vector3 position
    {
        get
        {
            return transform.position;
        }
        set
        {
        }
    }

    /// <summary>
    /// Always "Player", the tag hostile AI targets; assignments are ignored.
    /// </summary>
    public string enemyTag
    {
        get
        {
            return "Player";
        }
        set
        {
        }
    }
    #endregion

    #region IZombieEnvironment implementation
    /// <summary>
    /// Multiplier zombies read for movement: Start sets 1, timeFreeze sets 0.4, and the recovery
    /// coroutine restores 1.
    /// </summary>
    public float zombieMotionSpeed { get; set; }

    public float headLargenRate { get; set; }


    #endregion

    #region IZombieEnvironment implementation
    /// <summary>
    /// Callback fired whenever zombieMotionSpeed changes, so zombies do not need to poll it.
    /// </summary>
    public System.Action updatezombieMotionSpeedHandle
    {
        get;
        set;
    }

    #endregion

    #region IPlayerState implementation

    /// <summary>
    /// True once health is zero or less, matching the point where Die is triggered and damage is
    /// ignored.
    /// </summary>
    public bool isOver
    {
        get
        {
            return hitPoints <= 0;
        }
    }

    #endregion

    #region IPlayerState implementation
    /// <summary>
    /// Always false, and assignments are ignored, so item methods that check it are never blocked.
    /// </summary>
    public bool lockUserBehaviour
    {
        get
        {
            return false;
        }
        set { }
    }

    #endregion

    #region IZombieEnvironment implementation

    /// <summary>
    /// Callback fired when the decoy target dies so zombies can retarget.
    /// </summary>
    public System.Action updateZombieTargetHandle
    {
        get;
        set;
    }

   public  ZombieAttractTarget zombieAttractTarget
    {
        get;
        set;
    }

    #endregion

    #region IPlayerState implementation

    /// <summary>
    /// Delegates to the active weapon, so Start must have selected one before this is read.
    /// </summary>
    public bool showLuckAmmo
    {
        get { return currentEndlessSniperWeaponBehavior.showLuckAmmo;  }
    }

    #endregion
}
