using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Weapon component: fires delayed raycast shots, applies hit damage and effects, and tracks
/// magazine and carried ammo against the UserWeapon found by this object's name.
/// </summary>
public class EndlessSniperWeaponBehavior : MonoBehaviour {
	public bool isDebug;
	public bool isMainWeapon;
	public bool mobileShoot;
	public bool haveWeapon;
	public bool shooting; // true if weapon is firing
	public bool sprintAnimState;
	public bool sprintState;
	public float bulletSpeed = 10f;
	private float shotSpreadAmt;
	public  float range = 100f;
	public float shotSpread;
	public float fireRate = 0.097f; //raise the weapon fire rate
	public float fireAnimSpeed = 1f; //shot animation speed
	public int damage = 10; //raise the damage of gun
	public LayerMask bulletMask = 0; //What layers the detect bullets can affect
	public int bulletsPerClip = 30; //How many bullets are in a full magazine 
	public int bulletsToReload = 50; //How many bullets to add in a full new magazine
	public int bulletsLeft; //How many bullets are left in the magazine
	public int ammo = 150; //How many bullets you carry outside the magazine
	public int maxAmmo = 999; //Maximum amount of bullets you can carry
	public float reloadTime = 1.75f; //How long does the reload take
	public Renderer muzzleFlash; //Muzzle Flash from the weapon you are using
	public ParticleEmitter hitSpark; //SPARKS Particle Emitter 
	public ParticleEmitter fastSmokeParticles; //assign this to the weapon's CONCRETE IMPACTS Particle Emitter 
	public ParticleEmitter slowSmokeParticles; // assign this to the weapon's SMOKE Particle Emitter
	public GameObject[] BulletMarkObj; //Bullet Hole decal for shooting on an object
	public AudioClip fireSnd; //Sound of gun firing
	public AudioClip reloadSnd; //Sound of reloading
	public AudioClip reloadLastSnd; //Sound of reloading
	public AudioClip noammoSnd; //Sound of clicking that plays when there is no ammo
	public AudioClip readySnd; //Sound that plays when switching to a weapon
	public AudioClip[] hitSounds; // select a range of hit sounds for this weapon object
	public Color muzzleFlashColor = new Color(1f, 1f, 1f, 0f);
	public float reloadRate = 1f;
	public EndlessSniperController endlessSniperController;
	public GameObject bigBloodObject;
	public GameObject midBloodObject;
	public GameObject smallBloodObject;
	public bool isThumpGun;
	public GameObject thumpEffect;
	public float thumpBurstRadius = 1f;
	public float minFV;
	public float maxFV;
	private float muzzleFlashReduction = 6.5f;
	private bool canShoot = true;
	private UserWeapon userWeapon;
	private bool hasGoldenBullet;
	private float recoveryTime;
	private float vertical;
	private float horizontal;
	private bool reloading = false; // This is for checking if weapon is currently reloading
	private bool hasGoldenClip;
	private bool firstGetIntoFireMode;
	private bool canPlayHitSound;
	private int bulletsReloaded;
	BulletController bulletController;
	private GameObject bloodParent;
	private static bool allowNoAnimation = true;

	/// <summary>
	/// Plays the empty click only when both magazine and carried ammo are out; a shot is skipped
	/// while one is already in flight or a reload runs.
	/// </summary>
	public void Fire() { //This function controls a singular shot from the weapon
		
		if (this.ammo <= 0 && this.bulletsLeft <= 0) { //If there is no ammo, click sound plays
			
			AudioSource otherfx = endlessSniperController.audioSource;
			otherfx.volume = 1f;
			otherfx.pitch = 1f;
			if (GameSetting.GetInstance().playerConfiguration.isSoundOn) {
				otherfx.PlayOneShot(noammoSnd, (1f / otherfx.volume));
			}
			return;
		}
		else if (bulletsLeft > 0 && !shooting && !reloading) { //Making sure there is ammo in clip, shooting is not in progress, and reloading isn't happening
			
			// Set before anything else so repeated calls during the shot coroutine do nothing;
			// startTryingFire clears it.
			shooting = true; //Stops all incoming shots
			bulletsLeft--;
			// Saved ammo counts magazine plus carried rounds, so each shot also lowers restAmmo.
			userWeapon.restAmmo--;
			endlessSniperController.OnUpdateAmmo(bulletsLeft, ammo, false, hasGoldenClip);

			AudioSource otherfx = endlessSniperController.audioSource;
			otherfx.pitch = UnityEngine.Random.Range(0.96f * Time.timeScale, 1.0f * Time.timeScale);
			if (GameSetting.GetInstance().playerConfiguration.isSoundOn) {
				otherfx.PlayOneShot(fireSnd, (0.9f / otherfx.volume));
			}

            Debug.Log("StartCoroutine:" + gameObject.activeSelf);
			MuzzFlash(); //Function that controls the muzzle flash from the weapon
			StartCoroutine(startTryingFire());
			iTween.RotateTo(Camera.main.gameObject, iTween.Hash("rotation", new Vector3(-3f, UnityEngine.Random.Range(-1f, 1f), 0), "islocal", true, "time", 0.1f, "easetype", iTween.EaseType.easeOutQuint));

			// Widens the view by 5 degrees over 0.1 s as a kick; TweenFOV is NGUI's field of view
			// tween.
			TweenFOV.Begin(Camera.main.gameObject, 0.1f, Camera.mainCamera.fieldOfView + 5f);
		}
		
	}
	/// <summary>
	/// Sets up this weapon from the saved UserWeapon looked up by this object's name; must run
	/// before Fire, since Fire uses userWeapon.
	/// </summary>
	void Start(){
		bloodParent = GameObject.Find("bloodParent");
		if (bloodParent == null) {
			bloodParent = new GameObject("bloodParent");
		}

		if (GameSetting.GetInstance ().playerConfiguration.goldenBullet.itemId.Length > 0) {
			hasGoldenBullet = true;
		} else {
			hasGoldenBullet = false;
		}

		if (GameSetting.GetInstance ().playerConfiguration.goldenClip.itemId.Length > 0) {
			hasGoldenClip = true;
		} else {
			hasGoldenClip = false;
		}

		this.userWeapon = GameSetting.GetInstance().weaponWithName(this.name);

		if (this.userWeapon != null) {
			damage = this.userWeapon.damage;
			float minFr = (float)this.userWeapon.minfireRate;
			// Scales the animation by minfireRate over fireRate, e.g. min 0.5 and rate 1.0 give
			// half speed, so slower guns animate slower.
			fireAnimSpeed = fireAnimSpeed * minFr / (float)this.userWeapon.fireRate;
			fireRate = (float)this.userWeapon.fireRate;
			Debug.Log("Setup Weapon:" + userWeapon.name);
			shotSpread = (float)this.userWeapon.acc;
			reloadRate = (float)userWeapon.reloadRate;

			// A UserWeapon ammo of zero or less leaves the inspector's magazine values in place.
			if (this.userWeapon.ammo > 0) {
				bulletsPerClip = this.userWeapon.ammo;
				ammo = this.userWeapon.restAmmo;
				if (hasGoldenClip) {
					// A golden clip makes carried ammo 999 regardless of what was saved.
					ammo = 999;
				}
				// Fills the magazine from the saved total, e.g. 25 saved with a clip of 10 gives
				// 10 loaded and 15 carried; 6 saved gives 6 loaded and 0 carried.
				if (ammo >= bulletsPerClip) {
					bulletsLeft = bulletsPerClip;
					ammo = ammo - bulletsPerClip;
				} else {
					bulletsLeft = ammo;
					ammo = 0;
				}

				bulletsToReload = bulletsPerClip;

			}

			if (this.userWeapon == GameSetting.GetInstance().mainWeapon) {
				haveWeapon = true;
				isMainWeapon = true;
			} else if (this.userWeapon == GameSetting.GetInstance().secondWeapon) {
				haveWeapon = true;
				isMainWeapon = false;
				// The second weapon counts as main when no main weapon is set.
				if (GameSetting.GetInstance().mainWeapon == null) {
					isMainWeapon = true;
				}
			} else {
				haveWeapon = false;
				isMainWeapon = false;
			}

		} else {
			Debug.Log("Cannot find weapon:" + this.name);
		}

		if (isDebug) {
			haveWeapon = true;
			isMainWeapon = true;
		}

		if (this.name == "Sniper") {
			muzzleFlash = endlessSniperController.endlessSniperUIManager.muzzleFlashSniper;

		} else if (this.name == "SVD") {
			muzzleFlash = endlessSniperController.endlessSniperUIManager.muzzleFlashSVD;

		}
		
		if (muzzleFlash != null) {
			muzzleFlash.enabled = false;
			muzzleFlashColor = muzzleFlash.renderer.material.GetColor("_TintColor");
		}

		// Clamps keep the inspector or saved values within the magazine and carry limits.
		bulletsLeft = Mathf.Clamp(bulletsLeft, 0, bulletsPerClip);
		muzzleFlashReduction = 3.5f;
		shotSpreadAmt = shotSpread;
		ammo = Mathf.Clamp(ammo, 0, maxAmmo);
		bulletsToReload = Mathf.Clamp (bulletsToReload, 0, bulletsPerClip);

		GameObject bClassObj = null;

		// One shared BulletController is reused by every weapon; created on first use if the scene
		// lacks it.
		bClassObj = GameObject.Find("BulletController");
		if (bClassObj == null) {
			bClassObj = new GameObject("BulletController");
			bClassObj.transform.position = new Vector3(0, 0, 0);
			bClassObj.transform.rotation = Quaternion.identity;
			bClassObj.AddComponent<BulletController>();
		}
		bulletController = bClassObj.GetComponent<BulletController>();

		if (this.name != "electricSaw") {
			endlessSniperController.OnUpdateAmmo(this.bulletsLeft, this.ammo, false, hasGoldenClip);
		}
	}
	
	/// <summary>
	/// Waits reloadTime, then moves rounds from carried ammo into the magazine; reloading blocks
	/// Fire and reload meanwhile.
	/// </summary>
	IEnumerator startReload() { //Coroutine that starts the reload
		
		endlessSniperController.OnReloadUI(this.reloadTime);
		reloading = true;
		endlessSniperController.OnStartReloading(this.reloadTime);
		AudioSource otherfx = endlessSniperController.audioSource;
		otherfx.volume = 1f;
		otherfx.pitch = 1.0f * UnityEngine.Time.timeScale;
		if (GameSetting.GetInstance().playerConfiguration.isSoundOn) {
			otherfx.PlayOneShot(reloadSnd, (1f / otherfx.volume));
		}
		//Wait for the reload time to pass
		yield return new WaitForSeconds(this.reloadTime);
		//When the reload time has passed put the amount of reloads in the magazine
		this.bulletsNeeded = this.bulletsPerClip - this.bulletsLeft;

		// With too few carried rounds the magazine only partly fills, e.g. 4 carried, 7 needed
		// gives 4 more loaded and 0 carried.
		if (ammo < bulletsNeeded) {
			this.bulletsLeft = this.bulletsLeft + ammo;
			ammo = 0;
		} else {
			ammo = ammo - bulletsNeeded;
			bulletsLeft = bulletsPerClip;
		}
		
		if (hasGoldenClip) {
			ammo = 999;
		}
		this.reloading = false; //Reloading is over
		endlessSniperController.OnUpdateAmmo(this.bulletsLeft, this.ammo, false, hasGoldenClip);
	}
	int bulletsNeeded;
	
	/// <summary>
	/// Simulates bullet travel: checks at 0.1, 0.3, 0.5, 0.7 and 0.9 s, each time raycasting as far
	/// as the bullet would have gone, then holds until at least fireRate has passed since the shot.
	/// </summary>
	IEnumerator startTryingFire() { //Coroutine that controls the rate of fire, to fire or not to fire
		
		float spread = .001f;
		float tvx = (1 - 2 * Random.value) * spread;
		float tvy = (1 - 2 * Random.value) * spread;
		float tvz = 1;
		
		Vector3 shootDirection = Camera.main.transform.TransformDirection(new Vector3(tvx, tvy, tvz) + Vector3.forward);
		Debug.DrawRay(Camera.main.transform.position, shootDirection * 100, Color.green, 2);

		float timeAlreadyPass = 0;
		for (float time = 0.1f; time < 1; time += 0.2f) {
			Vector3 velocity = shootDirection.normalized * bulletSpeed;
			float sx = velocity.x * time;
			// Adds 0.5 times 10 times time squared to the vertical travel, so the checked distance
			// grows with time; the ray itself still follows shootDirection.
			float sy = velocity.y * time + 10 * time * time * 0.5f;
			float sz = velocity.z * time;
			Vector3 realDirection = new Vector3(sx, sy, sz);
			float range = realDirection.magnitude;
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.transform.position, shootDirection, out hit, range, bulletMask)) {
				HitObject(hit, shootDirection);
				Debug.Log("HitObject:" + time);
				break;
			} else {
				timeAlreadyPass += 0.2f;
				yield return new WaitForSeconds(0.2f);
			}
		}

        Debug.Log("startTryingFire:" + timeAlreadyPass + " " + fireRate);
		// Only the waits after misses count; a shot that hits at once still waits the full
		// fireRate.
		if (timeAlreadyPass < fireRate) {
			yield return new WaitForSeconds(fireRate - timeAlreadyPass);
		}
		
		this.shooting = false; //Now the shots can be registered again
		// An empty magazine starts a reload automatically once the shot finishes.
		if(this.bulletsLeft <= 0) {
			this.reload();
		}
	}
	

	public void GunEjectTracers(RaycastHit hit, Vector3 director) {
	}
	
		/// <summary>
		/// Colliders tagged ZombieEnemy are ignored entirely; all other hits get damage, sounds and
		/// effects by tag and layer.
		/// </summary>
		public void HitObject(RaycastHit hit, Vector3 direction) {//Where should bullets hit

		if (hit.collider.gameObject.tag != "ZombieEnemy") {

			float damage = this.damage;
			if (hasGoldenBullet) {
				// A golden bullet multiplies damage by 1.3, e.g. 10 becomes 13.
				damage = 1.3f * damage;
			}
			hit.collider.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

			if (hit.collider.gameObject.tag == "ZombieHead") {
				// The head shot number shown is twice the damage sent, e.g. 13 shows as 26.
				endlessSniperController.endlessSniperUIManager.ShowDamage((int)(2f * damage));
			} else if (hit.collider.gameObject.tag == "ZombieBody") {
				endlessSniperController.endlessSniperUIManager.ShowDamage((int)(damage));
			}

			if (hit.collider != null && hit.collider.gameObject.layer == 10 && GameSetting.GetInstance().playerConfiguration.isSoundOn) {
				AudioSource.PlayClipAtPoint((Resources.Load("audio/hit_wall", typeof(AudioClip)) as AudioClip), transform.position);
			}
			if (hit.collider != null && hit.collider.gameObject.tag == "Shield") {
				if (GameSetting.GetInstance().playerConfiguration.isSoundOn) {
					AudioSource.PlayClipAtPoint((Resources.Load("audio/hit_metal", typeof(AudioClip)) as AudioClip), transform.position);
				}
			} else if (hit.collider != null && hit.collider.gameObject.layer == 21) {
				if (hit.collider.gameObject.tag == "ZombieHead") {
					if (this.gameObject.name != "electricSaw") {
						if (GameSetting.GetInstance().playerConfiguration.isSoundOn) {
							AudioSource.PlayClipAtPoint(Resources.Load("audio/head_shot", typeof(AudioClip)) as AudioClip, transform.position);
						}
					} else {
						if (GameSetting.GetInstance().playerConfiguration.isSoundOn) {
							AudioSource.PlayClipAtPoint(hitSounds[Random.Range(0, hitSounds.Length)], transform.position);
						}
					}
				} else {
					if (GameSetting.GetInstance().playerConfiguration.isSoundOn) {
						AudioSource.PlayClipAtPoint(Resources.Load("audio/hit_body", typeof(AudioClip)) as AudioClip, transform.position);
					}
				}
				GameObject clone = null;
				// At most four big blood effects exist under bloodParent at once, each removed
				// after 1 s.
				if (bloodParent.transform.GetChildCount() <= 3) {
					clone = Instantiate(bigBloodObject, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal)) as GameObject;
					clone.transform.parent = bloodParent.transform;
					Destroy(clone, 1f);
				}
				// Screen blood only for hits closer than 4 units: three splashes for a head, a one
				// in three chance for a body.
				if (hit.distance < 4f) {
					if (hit.collider.gameObject.tag == "ZombieHead") {
						endlessSniperController.SplashBlood();
						endlessSniperController.SplashBlood();
						endlessSniperController.SplashBlood();
					} else {
						if (UnityEngine.Random.Range(0, 3) == 0) {
							endlessSniperController.SplashBlood();
						}
					}
				}


			}

			if (hit.collider.gameObject.layer == 10 || hit.collider.gameObject.layer == 21 || hit.collider.gameObject.layer == 16) {
				GunEjectTracers(hit, new Vector3(0, 0, 0));
				ImpactEffects(hit);
			}
		}
	}

	public void ImpactEffects(RaycastHit hit) { //Specific Impact particle firing 
		if ((hit.collider.gameObject.layer == 10)||(hit.collider.gameObject.layer == 16)) {

			if (fastSmokeParticles != null) { //HIT DIRT
				fastSmokeParticles.transform.position = hit.point;
				fastSmokeParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
				fastSmokeParticles.Emit();}

			if (hitSpark != null) { //SPARKS
				hitSpark.transform.position = hit.point + (hit.normal*0.075f);
				hitSpark.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
				hitSpark.Emit();}

			if (slowSmokeParticles != null) { //SMOKE
				slowSmokeParticles.transform.position = hit.point;
				slowSmokeParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
				slowSmokeParticles.Emit();}
		}
	}


	private void MuzzFlash() { //This is the muzzle flash
		if (muzzleFlash != null) {
			muzzleFlash.transform.localRotation = Quaternion.AngleAxis(Random.value * 360f, Vector3.forward);
			
			muzzleFlash.enabled = true;
			muzzleFlashColor.a = Random.Range(0.4f, .5f); //Has Muzzle Flash look different everytime

		}
	}
	
	
	/// <summary>
	/// Fades the flash alpha by muzzleFlashReduction per second, e.g. 0.5 at 3.5 per second hides
	/// it in about 0.14 s.
	/// </summary>
	void Update() { //Fade out the muzzle flash and hide it when it is not being used
		if (muzzleFlash != null && muzzleFlash.enabled) {
			
			if (muzzleFlashColor.a > 0f) {
				muzzleFlashColor.a -= muzzleFlashReduction * Time.deltaTime;
				muzzleFlash.renderer.material.SetColor("_TintColor", muzzleFlashColor);
			} else {
				muzzleFlash.enabled = false;
			}
		}
	}

	void OnEnable(){
		firstGetIntoFireMode = true;
		endlessSniperController.OnUpdateAmmo(bulletsLeft, ammo, false, hasGoldenClip);
	}
	
	
	/// <summary>
	/// Instant hit along a given direction up to 10000 units, with no travel time.
	/// </summary>
	public void OnHitSomething(Vector3 direction) {
		RaycastHit hit;
		float range = 10000;
		// We cast a ray from the center of the Main Camera in the given direction.
		if (Physics.Raycast(Camera.main.transform.position, direction, out hit, range, bulletMask)) {

			HitObject(hit, direction);
		} 
	}
	
	
	

	
	public void reload () {

		// Reloads only with carried ammo, a magazine that is not full, and no shot or reload
		// running.
		if (this.ammo > 0 && this.bulletsLeft != this.bulletsPerClip && !shooting && !reloading) {
			StartCoroutine(startReload());
		}
	}




	//This is an important part where the script saves all the progress from the current session - be sure to call this function before saving and exiting
	public void saveWeaponAmmo() {
		UserWeapon userWeapon = GameSetting.GetInstance().weaponWithName(this.name);
		if (userWeapon != null) {
			// Stores magazine plus carried ammo as one total, which Start splits again on the next
			// load.
			userWeapon.restAmmo = this.bulletsLeft + this.ammo;
		}
		GameSetting.GetInstance().save();
	}
	
	public bool showLuckAmmo {
		get {
			return (ammo <= 0 && !(bulletsLeft > 0));
		}
	}
	
	//For updating from refill equipment script
	public void updateWeaponAmmo() {
		
		if (userWeapon != null && userWeapon.ammo > 0) {
			bulletsPerClip = userWeapon.ammo;
			// restAmmo includes the magazine, so the loaded rounds are subtracted to get carried
			// ammo.
			ammo = userWeapon.restAmmo - bulletsLeft;
			if (ammo < 0) {
				ammo = 0;
			}
			if (bulletsLeft <= 0) {
				reload();
			}

			bulletsToReload = bulletsPerClip;
		}

		endlessSniperController.OnUpdateAmmo(this.bulletsLeft, this.ammo, false, hasGoldenClip);

	}
}
