using UnityEngine;
using System.Collections;

/// <summary>
/// The story player ("!!!FPS Player Main"): passes the HUD's buttons on to the FPS player and
/// uses the items; EndlessSniperController is its endless twin.
/// </summary>
public class PlayerPropsManager : MonoBehaviour, IPlayerState, IZombieEnvironment {
	private const float THROW_ZOMBIE_TARGET_START_DISTANCE = 8;
	private const float THROW_ZOMBIE_TARGET_ANGLE = 20f;
	private const float HEAD_LARGEN_RATE = 2f;
	public SnipUIManager snipUIManager;
	public int healthRecoverPoint = 100;
	public float timeFreezeDuration = 10;
	public float headLargenTime = 10;
	private float lastUseItemTime;
	public AudioClip addHpAudio;
	public AudioClip timeFreezeAudio;
	public AudioClip headLargenAudio;
	public AudioClip zombieAttractTargetAudio;
	// The decoy thrown by throwZombieAttracTarget; it carries a ZombieAttractTarget.
	public GameObject zombieAttractTargetObject;
	public AudioSource musicSource;
	public AudioSource headShootSource;
	public AudioClip[] scenMusic;

	private AudioSource audioSource;
	private FPSPlayer fpsPlayer;
	private PlayerWeapons playerWeapons;
	private GameSetting setting;
	private bool hasGoldenClip;
	private int shownClip = -1;
	private int shownAmmo = -1;

	void Awake(){
		fpsPlayer = GetComponentInChildren<FPSPlayer>();
		playerWeapons = fpsPlayer.weaponObj.GetComponent<PlayerWeapons>();
	}

	/// <summary>
	/// Loads each weapon from its saved rounds (999 with a golden clip; a golden bullet adds 30%).
	/// </summary>
	void Start(){
		setting = GameSetting.GetInstance();
		audioSource = audio;
		zombieMotionSpeed = 1;
		headLargenRate = 1;
		hasGoldenClip = setting.playerConfiguration.goldenClip.itemId.Length > 0;
		float damageRate = setting.playerConfiguration.goldenBullet.itemId.Length > 0 ? 1.3f : 1f;
		foreach(GameObject go in playerWeapons.weaponOrder){
			UserWeapon userWeapon = setting.weaponWithName(go.name);
			WeaponBehavior weapon = go.GetComponent<WeaponBehavior>();
			if(userWeapon != null && userWeapon.ammo > 0){
				weapon.bulletsPerClip = weapon.bulletsToReload = userWeapon.ammo;
				weapon.damage = userWeapon.damage * damageRate;
				weapon.fireRate = (float)userWeapon.fireRate;
				weapon.reloadLastTime = (float)userWeapon.reloadRate;
				int rest = hasGoldenClip ? 999 : userWeapon.restAmmo;
				weapon.bulletsLeft = Mathf.Min(rest, weapon.bulletsPerClip);
				weapon.ammo = rest - weapon.bulletsLeft;
			}
		}
		UserWeapon first = setting.mainWeapon != null ? setting.mainWeapon : setting.secondWeapon;
		if(first != null){
			selectWeapon(first.name);
		}
		if(scenMusic.Length > 0){
			musicSource.clip = scenMusic[Random.Range(0, scenMusic.Length)];
		}
		updateMusicState();
		OnUpdateSensitivity();
	}

	/// <summary>
	/// Shows the clip and carried rounds whenever they change, and keeps the weapon's saved rounds
	/// (clip included) equal to them; a golden clip never runs dry and leaves the save alone.
	/// </summary>
	void Update(){
		WeaponBehavior weapon = currentWeapon();
		if(hasGoldenClip){
			weapon.ammo = 999;
		}
		if(weapon.bulletsLeft != shownClip || weapon.ammo != shownAmmo){
			shownClip = weapon.bulletsLeft;
			shownAmmo = weapon.ammo;
			UserWeapon userWeapon = setting.weaponWithName(weapon.name);
			if(userWeapon != null && userWeapon.ammo > 0 && !hasGoldenClip){
				userWeapon.restAmmo = weapon.bulletsLeft + weapon.ammo;
			}
			snipUIManager.OnUpdateAmmo(weapon.bulletsLeft, weapon.ammo, false, hasGoldenClip);
		}
	}

	private WeaponBehavior currentWeapon(){
		return playerWeapons.weaponOrder[playerWeapons.childNum].GetComponent<WeaponBehavior>();
	}

	private void selectWeapon(string weaponName){
		for(int i = 0; i < playerWeapons.weaponOrder.Length; i++){
			if(playerWeapons.weaponOrder[i].name == weaponName){
				playerWeapons.SelectWeapon(i);
				snipUIManager.OnChangeWeapon(weaponName);
				snipUIManager.OnChangeFireRate(currentWeapon().fireRate);
				shownClip = -1;
			}
		}
	}

	public int currentAmmo(){
		return currentWeapon().ammo;
	}

	/// <summary>
	/// After ammo was bought into the saved rounds: they, less the clip, are carried now.
	/// </summary>
	public void updateWeaponAmmo(){
		WeaponBehavior weapon = currentWeapon();
		UserWeapon userWeapon = setting.weaponWithName(weapon.name);
		if(userWeapon != null){
			weapon.ammo = Mathf.Max(userWeapon.restAmmo - weapon.bulletsLeft, 0);
			if(weapon.bulletsLeft <= 0){
				weapon.reload();
			}
		}
	}

	public void OnAim(){
		fpsPlayer.OnAim();
	}

	/// <summary>
	/// One shot a call (the HUD calls it every frame the fire button is held); with no rounds at all
	/// the ammo display flashes instead.
	/// </summary>
	public void OnStartFire(){
		WeaponBehavior weapon = currentWeapon();
		if(weapon.bulletsLeft <= 0 && weapon.ammo <= 0){
			snipUIManager.OnNoAmmo();
		}else{
			weapon.Fire();
		}
	}

	/// <summary>
	/// Each shot is whole, so there is nothing to stop.
	/// </summary>
	public void OnStopFire(){
	}

	public void OnReload(){
		currentWeapon().reload();
	}

	/// <summary>
	/// Swaps between the main and the second weapon; without both, or mid-switch, nothing happens.
	/// </summary>
	public void OnSwipWeapon(){
		if(setting.mainWeapon == null || setting.secondWeapon == null || playerWeapons.switching){
			return;
		}
		selectWeapon(currentWeapon().name == setting.mainWeapon.name ? setting.secondWeapon.name : setting.mainWeapon.name);
	}

	public void OnPause(){
		Time.timeScale = 0;
		musicSource.volume = 0;
	}

	public void OnContinue(){
		Time.timeScale = 1;
		musicSource.volume = 0.8f;
	}

	/// <summary>
	/// Saves the rounds left, which Update has kept in the weapons.
	/// </summary>
	public void OnGameExit(){
		setting.save();
	}

	public void updateMusicState(){
		if(setting.playerConfiguration.isMusicOn){
			if(!musicSource.isPlaying){
				musicSource.Play();
			}
		}else{
			musicSource.Stop();
		}
	}

	/// <summary>
	/// The saved sensitivity (0..1) turns the view by 0.1 to 0.5 degrees a pixel dragged.
	/// </summary>
	public void OnUpdateSensitivity(){
		SmoothMouseLook look = GetComponentInChildren<SmoothMouseLook>();
		if(look != null){
			look.sensitivityX = look.sensitivityY = 0.1f + 0.4f * (float)setting.playerConfiguration.sensitivity;
		}
	}

	public void OnHurt(int hp){
		snipUIManager.OnHurt(hp);
	}

	public void OnUpdateHP(float healthRate, float proofRate){
		snipUIManager.OnUpdateHp(healthRate, proofRate);
	}

	public void GotHurt(float angle){
		snipUIManager.GotHurt(angle);
	}

	public void ShowBit(){
		snipUIManager.ShowBit();
	}

	public bool IsHpFull(){
		return fpsPlayer.IsHpFull();
	}

	/// <summary>
	/// Takes one of the item from the pack and saves. False, spending nothing, within 0.5 seconds of
	/// the last item, once the mission is over or when none is left.
	/// </summary>
	private bool useItem(WeaponConfiguration.ShopItem item){
		UserPack.PackItem packItem = setting.GetPackItem(item.id);
		if(Time.time - lastUseItemTime < 0.5f || lockUserBehaviour || packItem == null || packItem.num <= 0){
			return false;
		}
		lastUseItemTime = Time.time;
		packItem.num--;
		setting.save();
		return true;
	}

	private void playSound(AudioClip clip){
		if(setting.playerConfiguration.isSoundOn){
			audioSource.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Not at full health, and never in protect mode, where the player cannot be healed.
	/// </summary>
	public void healthRecover(){
		if(!IsHpFull() && !fpsPlayer.mStoryController.isProtectMode && useItem(setting.weaponConfiguration.healthRecover)){
			playSound(addHpAudio);
			fpsPlayer.HealPlayer(healthRecoverPoint);
		}
	}

	/// <summary>
	/// Zombies move at 40% speed for timeFreezeDuration; a second freeze is refused while one runs.
	/// </summary>
	public void timeFreeze(){
		if(zombieMotionSpeed >= 1 && useItem(setting.weaponConfiguration.timeFreeze)){
			playSound(timeFreezeAudio);
			zombieMotionSpeed = 0.4f;
			StartCoroutine(recoverZombieMotionSpeed());
			if(updatezombieMotionSpeedHandle != null){
				updatezombieMotionSpeedHandle();
			}
		}
	}

	IEnumerator recoverZombieMotionSpeed(){
		yield return new WaitForSeconds(timeFreezeDuration);
		zombieMotionSpeed = 1f;
		if(updatezombieMotionSpeedHandle != null){
			updatezombieMotionSpeedHandle();
		}
	}

	/// <summary>
	/// Zombie heads are twice their size for headLargenTime; it cannot be used again meanwhile.
	/// </summary>
	public void useHeadLargen(){
		if(headLargenRate <= 1 && useItem(setting.weaponConfiguration.headLargen)){
			playSound(headLargenAudio);
			headLargenRate = HEAD_LARGEN_RATE;
			StartCoroutine(recoverZombieHeadLarger());
		}
	}

	IEnumerator recoverZombieHeadLarger(){
		yield return new WaitForSeconds(headLargenTime);
		headLargenRate = 1;
	}

	public void throwNormalGrenade(){
		throwGrenade(setting.weaponConfiguration.normalGrenade, "Prefabs/grenades_1", 30, setting.weaponConfiguration.normalGrenade.damage);
	}

	public void throwHighGrenade(){
		throwGrenade(setting.weaponConfiguration.highGrenade, "Prefabs/grenades_2", 300, setting.weaponConfiguration.highGrenade.damage);
	}

	public void throwBurnGrenade(){
		throwGrenade(setting.weaponConfiguration.burnGrenade, "Prefabs/grenades_3", 300, setting.weaponConfiguration.burnGrenade.damage);
	}

	// Thrown along the weapons' facing with the endless twin's force.
	private void throwGrenade(WeaponConfiguration.ShopItem item, string prefab, float up, float damage){
		if(!useItem(item)){
			return;
		}
		Transform weapons = fpsPlayer.weaponObj.transform;
		GameObject clone = (GameObject)Instantiate(Resources.Load(prefab), fpsPlayer.transform.position + fpsPlayer.transform.rotation * new Vector3(1, 1, 0), Random.rotation);
		clone.GetComponent<Grenade>().damage = damage;
		clone.SetActive(true);
		float time = up * 0.001f + Mathf.Sqrt(Mathf.Pow(0.01f * up, 2) + THROW_ZOMBIE_TARGET_ANGLE * (5 + weapons.position.y)) / 10;
		clone.rigidbody.AddForce(weapons.rotation * new Vector3(-(1 / time) / 0.02f, up, 2000));
	}

	/// <summary>
	/// Sets the decoy down ahead of the player, and the zombies turn to it. Only one stands at a
	/// time, and never on top of a zombie.
	/// </summary>
	public void throwZombieAttracTarget(){
		Vector3 p = findEmptyPosition();
		if(zombieAttractTarget != null || isPositionInZombieRange(new Vector2(p.x, p.z)) || !useItem(setting.weaponConfiguration.zombieAttractTarget)){
			return;
		}
		playSound(zombieAttractTargetAudio);
		GameObject go = (GameObject)Instantiate(zombieAttractTargetObject, p, Quaternion.identity);
		go.SetActive(true);
		zombieAttractTarget = go.GetComponent<ZombieAttractTarget>();
		if(setting.weaponConfiguration.zombieAttractTarget.hp > 0){
			zombieAttractTarget.hp = setting.weaponConfiguration.zombieAttractTarget.hp;
		}
		if(updateZombieTargetHandle != null){
			updateZombieTargetHandle();
		}
	}

	public void OnZombieAttractTargetDie(){
		zombieAttractTarget = null;
		if(updateZombieTargetHandle != null){
			updateZombieTargetHandle();
		}
	}

	/// <summary>
	/// The first World Collision hit within 8 units straight ahead (flattened), else the point 8
	/// units ahead of the player.
	/// </summary>
	private Vector3 findEmptyPosition(){
		RaycastHit hit;
		Vector3 director = fpsPlayer.transform.rotation * new Vector3(0, 0, 1);
		director.y = 0;
		if(Physics.Raycast(new Ray(fpsPlayer.transform.position, director), out hit, THROW_ZOMBIE_TARGET_START_DISTANCE, 1 << LayerMask.NameToLayer("World Collision"))){
			return hit.point;
		}
		return fpsPlayer.transform.position + director * THROW_ZOMBIE_TARGET_START_DISTANCE;
	}

	/// <summary>
	/// True when a zombie stands within 0.5 units of the point on both x and z (position.y is z).
	/// </summary>
	private bool isPositionInZombieRange(Vector2 position){
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Zombie")){
			if(Mathf.Abs(go.transform.position.x - position.x) <= 0.5f && Mathf.Abs(go.transform.position.z - position.y) <= 0.5f){
				return true;
			}
		}
		return false;
	}

	#region IPlayerState implementation and the state the HUD reads
	public string enemyTag {
		get { return "Player"; }
	}

	/// <summary>
	/// Over once the player is dead or the mission has ended.
	/// </summary>
	public bool isOver {
		get { return fpsPlayer.hitPoints <= 0 || fpsPlayer.mStoryController.isOver; }
	}

	/// <summary>
	/// Set by the mission when it ends: no more aiming or items.
	/// </summary>
	public bool lockUserBehaviour { get; set; }

	public bool showLuckAmmo {
		get {
			WeaponBehavior weapon = currentWeapon();
			return weapon.ammo <= 0 && weapon.bulletsLeft <= 0;
		}
	}
	#endregion

	#region IZombieEnvironment implementation
	public float zombieMotionSpeed { get; set; }

	public float headLargenRate { get; set; }

	public System.Action updatezombieMotionSpeedHandle { get; set; }

	public System.Action updateZombieTargetHandle { get; set; }

	public ZombieAttractTarget zombieAttractTarget { get; set; }
	#endregion
}
