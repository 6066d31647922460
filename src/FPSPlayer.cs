/*
 * Player health and interaction for a first-person shooter. ApplyDamage and its left and right
 * variants share the hit path: armour points absorb a hit first, a throttled pain sound plays, the
 * camera gets a pain kick, the hit direction goes to PlayerPropsManager, and Die runs when
 * hitPoints reaches zero. FixedUpdate handles the restart key, ends a held zoom that OnAim
 * started, hides and restores the sniper crosshair, and raycasts for pickups. Start must run
 * before any damage or heal call, because it looks up mPlayerPropsManager and mStoryController and
 * loads the equipped armour.
 */
using UnityEngine;
using System.Collections;
using System;

public class FPSPlayer : MonoBehaviour
{
	public float fadeTime;
	public int killNum;
	/// <summary>
	/// Health pool; Die is triggered once it drops to zero or below, and HealPlayer never raises it
	/// past maximumHitPoints.
	/// </summary>
	public float hitPoints = 100f;
	public float maximumHitPoints = 100f;
	public GameObject weaponCameraObj;
	public GameObject weaponObj;
	public GameObject painFadeObj;
	public GameObject levelLoadFadeObj;
	public GameObject CrosshairGuiObj;
	public GameObject CrosshairGuiObjInstance;
	public Projector shadow;
	private float zoomEnd=0;
	private bool zoomEndState=false;
	private bool zoomStartState=false;
	private AudioSource[] aSources;
	public Color PainColor = new Color(0.75f, 0, 0, 0.5f);
	public bool crosshairEnabled = true;
	public LayerMask rayMask = 0;
	public float damageHasReceived = 0;
	/// <summary>
	/// Armour points; while above zero they take all incoming damage. Start sets them to -1 when no
	/// armour entry matches.
	/// </summary>
	public float proofPoints=0;
	/// <summary>
	/// Set in Start to the hp of the last bulletProofs entry, so armour bars are scaled against
	/// that entry.
	/// </summary>
	public float maxmumProofPoints=0;
	public float currentMaxmumProofPoints = 0;
	public Texture2D Reticle;
	public Texture2D Hand;
	public bool restarting = false;
	
	private float zoomStopTime=0;
	public bool zoomed = false;
	
	public AudioClip painLittle;
	public AudioClip painBig;
	public AudioClip die;
	public AudioSource heartSource;
	
	public KeyCode moveForward;
	public KeyCode moveBack;
	public KeyCode strafeLeft;
	public KeyCode strafeRight;
	public KeyCode jump;
	public KeyCode crouch;
	public KeyCode sprint;
	public KeyCode fire;
	public KeyCode zoom;
	public KeyCode reload;
	public KeyCode fireMode;
	public KeyCode holsterWeapon;
	public KeyCode selectNextWeapon;
	public KeyCode selectPreviousWeapon;
	public KeyCode selectWeapon1;
	public KeyCode selectWeapon2;
	public KeyCode selectWeapon3;
	public KeyCode selectWeapon4;
	public KeyCode selectWeapon5;
	public KeyCode selectWeapon6;
	public KeyCode selectWeapon7;
	public KeyCode selectWeapon8;
	public KeyCode selectWeapon9;
	public KeyCode selectWeapon10;
	public KeyCode use;
	public KeyCode moveObject;
	public KeyCode throwObject;
	public KeyCode showHelp;
	public KeyCode restartScene;
	public KeyCode exitGame;
	
	public StoryController mStoryController;
	
	/// <summary>
	/// Tracks when zoom turns off, so zoomStopTime is written once per unzoom.
	/// </summary>
	private bool zoomBtnState=true;
	/// <summary>
	/// Cleared after a pickup and set again only after the use key is released.
	/// </summary>
	private bool pickUpBtnState=true;
	
	private PlayerPropsManager mPlayerPropsManager;
	private Color handColor = Color.white;
	private bool isFirstUpdate;
	/// <summary>
	/// Time before which no new pain sound may play; -1 lets the first hit sound at once.
	/// </summary>
	private float gotHitTimer = -1;
	/// <summary>
	/// Whether the sniper crosshair is currently shown; the flag makes each hide or show happen
	/// only once per change.
	/// </summary>
	[HideInInspector]
	private bool crosshairVisibleState=true;
	/// <summary>
	/// Takes a hit unless the current story object's SFSM_Sniper_Zombie reports isOver. Armour is
	/// spent before health. For example, with proofPoints 10 and a 25 damage hit, proofPoints drops
	/// to 0 and hitPoints is unchanged; the next hit lands on hitPoints.
	/// </summary>
	public void ApplyDamage(Damage d)
	{
		if(mStoryController==null || mStoryController.currentStoryGameObject==null || !mStoryController.currentStoryGameObject.GetComponent<SFSM_Sniper_Zombie>().isOver){
			float amount = d.damage;
	
			if (hitPoints > 0)
			{
				if (d.target != null && d.target is Component)
				{
					if(d.target is FSMZombieAI){
						checkDamageSource(((FSMZombieAI)d.target).bodyPosition());
					}else{
	 					checkDamageSource(((Component)d.target).transform.position);
					}
					if(d.target is FSMDogAI||d.target is FSMFlyZombieAI)
					{
						// Dog and flying-zombie attackers also trigger ShowBit on the props
						// manager.
						mPlayerPropsManager.ShowBit();
					}
				}
				
				int kickX=0;
				int kickY=0;
				if(proofPoints>0){
					proofPoints-=amount;
					if(proofPoints<0)
						proofPoints = 0;
				}else{
					hitPoints -= amount;
				}
				damageHasReceived += amount;
				mPlayerPropsManager.OnHurt((int)(hitPoints/maximumHitPoints * 100f));	
				// Pain sound is throttled. painBig plays when health is below 40 or the hit is
				// over 30; each sound blocks further ones for 0.5 to 0.75 seconds.
				if (Time.time > gotHitTimer && painBig != null && painLittle != null)
				{
					if (hitPoints < 40 || amount > 30)
					{
						if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
							AudioSource.PlayClipAtPoint(painBig, Camera.main.transform.position);
						gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
					}
					else
					{
						if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
							AudioSource.PlayClipAtPoint(painLittle, Camera.main.transform.position);
						gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
					}
				}
				// Any nonzero kick under 50 in size is pushed out to 50 on that axis, so a kick is
				// either zero or strong. For example, 23 becomes 50 and -10 becomes -50.
				kickX = UnityEngine.Random.Range(100,-100);
				if(kickX<50&&kickX>0)
					kickX=50;
				if(kickX<0&&kickX>-50)
					kickX=-50;
				kickY = UnityEngine.Random.Range(70,-70);
				if(kickY<50&&kickY>0)
					kickY=50;
				if(kickY<0&&kickY>-50)
					kickY=-50;
				
				// The kick target is offset from the current camera rotation; 36% and 8% of the
				// way there are passed to CameraKick as its two rotations.
				Quaternion painKickRotation = Quaternion.Euler(Camera.main.transform.localRotation.eulerAngles - new Vector3(kickX, kickY, 0));
				Camera.main.GetComponent<CameraKick>().StartPainKick(Quaternion.Slerp(Camera.main.transform.localRotation, painKickRotation, 0.36f), 
																 Quaternion.Slerp(Camera.main.transform.localRotation, painKickRotation, 0.08f));
				// Die runs before the HUD update, so the final HP bar still reflects the killing
				// blow.
				if (hitPoints <= 0)
				{
					Die();
				}
				mPlayerPropsManager.OnUpdateHP(hitPoints/maximumHitPoints,proofPoints/maxmumProofPoints);
				// Heartbeat plays only below 30% health while alive and is stopped otherwise.
				if(hitPoints/maximumHitPoints<0.3f && hitPoints>0){
					if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
						heartSource.Play();
				}else{
					heartSource.Stop();
				}
			}
		}
	}
	/// <summary>
	/// When not zoomed, hits go through the directional kick in ApplyDamageV2; when zoomed, the
	/// plain random kick is used.
	/// </summary>
	public void ApplyDamageFromLeft(Damage d)
	{
		if(!zoomed)
			ApplyDamageV2(d,true);
		else
			ApplyDamage(d);
	}
	public void ApplyDamageFromRight(Damage d)
	{
		if(!zoomed)
			ApplyDamageV2(d,false);
		else
			ApplyDamage(d);
	}
	/// <summary>
	/// Same damage, sound and HUD path as ApplyDamage, without the ShowBit call. The final kick
	/// side depends on isLeftAttack.
	/// </summary>
	public void ApplyDamageV2(Damage d,bool isLeftAttack)
	{
		if(mStoryController==null || mStoryController.currentStoryGameObject==null || !mStoryController.currentStoryGameObject.GetComponent<SFSM_Sniper_Zombie>().isOver){
			float amount = d.damage;
			if (hitPoints > 0)
			{
				if (d.target != null && d.target is Component)
				{
					if(d.target is FSMZombieAI){
						checkDamageSource(((FSMZombieAI)d.target).bodyPosition());
					}else{
						checkDamageSource(((Component)d.target).transform.position);
					}
				}
				
				int kickX=0;
				int kickY=0;
				if(proofPoints>0){
					proofPoints-=amount;
					if(proofPoints<0)
						proofPoints = 0;
				}else{
					hitPoints -= amount;
				}
				damageHasReceived += amount;
				mPlayerPropsManager.OnHurt((int)(hitPoints/maximumHitPoints * 100f));	
				
				
				if (Time.time > gotHitTimer && painBig != null && painLittle != null)
				{
					if (hitPoints < 40 || amount > 30)
					{
						if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
							AudioSource.PlayClipAtPoint(painBig, Camera.main.transform.position);
						gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
					}
					else
					{
						if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
							AudioSource.PlayClipAtPoint(painLittle, Camera.main.transform.position);
						gotHitTimer = Time.time + UnityEngine.Random.Range(0.5f, 0.75f);
					}
				}
				kickX = UnityEngine.Random.Range(100,-100);
				if(kickX<50&&kickX>0)
					kickX=50;
				if(kickX<0&&kickX>-50)
					kickX=-50;
				kickY = UnityEngine.Random.Range(70,-70);
				if(kickY<50&&kickY>0)
					kickY=50;
				if(kickY<0&&kickY>-50)
					kickY=-50;
				// Right-side hits yaw the view by a positive 50 to 70, left-side hits by a
				// negative one; the pitch comes from the 0 to -50 range in both cases.
				if(!isLeftAttack){
					kickX = UnityEngine.Random.Range(0, -50);
		            kickY = UnityEngine.Random.Range(70,50);
 				}else{
					kickX = UnityEngine.Random.Range(0, -50);
		            kickY = UnityEngine.Random.Range(-70,-50);
				}
				
				Quaternion painKickRotation = Quaternion.Euler(Camera.main.transform.localRotation.eulerAngles - new Vector3(kickX, kickY, 0));
				Camera.main.GetComponent<CameraKick>().StartPainKick(Quaternion.Slerp(Camera.main.transform.localRotation, painKickRotation, 0.36f), 
																 Quaternion.Slerp(Camera.main.transform.localRotation, painKickRotation, 0.08f));
				if (hitPoints <= 0)
				{
					Die();
				}
				mPlayerPropsManager.OnUpdateHP(hitPoints/maximumHitPoints,proofPoints/maxmumProofPoints);
				if(hitPoints/maximumHitPoints<0.3f && hitPoints>0){
					if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
						heartSource.Play();
				}else{
					heartSource.Stop();
				}
			}
		}
	}
	/// <summary>
	/// Turns the attacker's position into a hit-direction angle for the HUD. The offset is
	/// expressed in camera space, and the rotation from it to straight ahead is folded to 0–180
	/// degrees per axis. Sources within 20 degrees of forward on both axes report nothing.
	/// </summary>
	private void checkDamageSource(Vector3 sourcePosition)
	{
		
		Vector3 localPos = Camera.main.transform.InverseTransformDirection(sourcePosition - Camera.main.transform.position);
		Vector3 relativeHitPos = Quaternion.FromToRotation(localPos,new Vector3(0,0,1)).eulerAngles;
		if(relativeHitPos.x>180f){
			
			relativeHitPos.x = (360f-relativeHitPos.x);
		}
		if(relativeHitPos.y>180f){
			
			relativeHitPos.y = (360f-relativeHitPos.y);
		}
		if(relativeHitPos.x>20 || relativeHitPos.y>20 ){
			// Screen-plane angle measured from the left, mirrored below the centre and then
			// shifted by 90 and negated. Traced through: source above gives 0, right gives -90,
			// left gives 90, and below gives -180.
			float subAngle = Vector3.Angle(Vector3.left, new Vector3(localPos.x, localPos.y, 0));
			if(localPos.y<0)
				subAngle = 360-subAngle;
			subAngle = subAngle-90;
			subAngle = -subAngle;
			Debug.Log("checkDamageSource:"+localPos);
			mPlayerPropsManager.GotHurt(subAngle);
		}
		Debug.DrawLine(sourcePosition,Camera.main.transform.position,Color.blue,3);
	}
	/// <summary>
	/// Plays the death sound and tells StoryController via OnPlayerDie. The shadow is moved under
	/// the camera's parent. Every behaviour under the player's parent is disabled except iTween,
	/// which the death camera animation uses.
	/// </summary>
	private void Die()
	{
		if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
			AudioSource.PlayClipAtPoint(die, Camera.main.transform.position);
		GameObject LevelFade = (GameObject)Instantiate(levelLoadFadeObj);
		GameObject.Find("StoryController").SendMessage("OnPlayerDie");
		
		shadow.transform.parent = Camera.main.transform.parent;
		Component[] componentsInChildren = transform.parent.gameObject.GetComponentsInChildren(typeof(MonoBehaviour));
                foreach (var behavior in componentsInChildren)
                    {
                        var mono = behavior as MonoBehaviour;
                        if (mono != null)
                            {
							if(mono is iTween){
							}else{
                                mono.enabled = false;
							}
                            }
                    }
		// This component is disabled by the loop above, but Unity keeps running coroutines on a
		// disabled MonoBehaviour, so the animation still plays.
		StartCoroutine(playDieAnime());
	}

	/// <summary>
	/// Runs at the 100 Hz physics rate set in Start. It looks up the weapon components on each
	/// step, so the active weapon follows playerWeapons.childNum.
	/// </summary>
	void FixedUpdate()
	{
		Ironsights ironsights = GetComponent<Ironsights>();
		FPSRigidBodyWalker fpsWalker = (FPSRigidBodyWalker)GetComponent("FPSRigidBodyWalker");
		PlayerWeapons playerWeapons = weaponObj.GetComponent<PlayerWeapons>();
		WeaponBehavior weapon = playerWeapons.weaponOrder[playerWeapons.childNum].GetComponent<WeaponBehavior>();
		
		// Restart fades to black and reloads, then disables every behaviour under the player's
		// parent, including this one, so input stops.
		if(Input.GetKey(restartScene)){
			GameObject LevelFade = (GameObject)Instantiate(levelLoadFadeObj);
			LevelFade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, fadeTime, false);	
			shadow.transform.parent = Camera.main.transform.parent;
			restarting = true;
			Component[] componentsInChildren = transform.parent.gameObject.GetComponentsInChildren(typeof(MonoBehaviour));
					foreach (var behavior in componentsInChildren)
		                    {
		                        var mono = behavior as MonoBehaviour;
		                        if (mono != null)
		                            {
		                                mono.enabled = false;
		                            }
		                    }
		}
		if (mPlayerPropsManager.lockUserBehaviour)
		{
			zoomed = false;
		}
		// On the first step after the zoom key is released, a hold longer than 0.4 seconds since
		// OnAim cancels the zoom. A shorter tap leaves OnAim's toggle in place.
		if (Input.GetKey(zoom) == false && !zoomEndState)
		{
			zoomEnd = Time.time;
			zoomEndState = true;
			zoomStartState = false;
			if((zoomEnd-zoomStart)>0.4f)
			{
				zoomed = false;
			}
		}
		if(zoomed)
		{
			
			zoomBtnState = false;
		}else
		{
			// Records the moment zoom turned off; the crosshair waits 0.2 seconds after it.
			if(!zoomBtnState)
			{
				zoomStopTime = Time.time;
				zoomBtnState = true;
			}
		}
		if(ironsights.reloading || zoomed)
		{
			// Only armed, non-melee weapons hide the crosshair.
			if(weapon.meleeSwingDelay==0&&!weapon.unarmed&&crosshairVisibleState==true){
			crosshairVisibleState=false;
			mPlayerPropsManager.snipUIManager.crossHairManager.gameObject.SetActive(false);
			}
		}
		else
		{
			// The crosshair returns only when no reload is in progress or the clip is full. It is
			// re-enabled only while the story's sniper zombie exists and is not over.
			if((weapon.bulletsPerClip != weapon.bulletsToReload && (weapon.reloadLastStartTime + weapon.reloadLastTime) < Time.time) || weapon.bulletsPerClip == weapon.bulletsToReload)
			{
				if(crosshairVisibleState==false&&zoomStopTime+0.2f<Time.time){
					crosshairVisibleState=true;
					if(mStoryController!=null && mStoryController.currentStoryGameObject!=null && !mStoryController.currentStoryGameObject.GetComponent<SFSM_Sniper_Zombie>().isOver)
						{
						mPlayerPropsManager.snipUIManager.crossHairManager.gameObject.SetActive(true);
						}
					}
			}
		}
		
		// Pickups are checked only when the player is not reloading, switching or able to run, and
		// at least 0.4 seconds after sprinting stopped.
		if ((ironsights.reloading == false) &&
			(weapon.lastReload == false) &&
			(playerWeapons.switching == false) &&
			(fpsWalker.canRun == false && (fpsWalker.sprintStopTime + 0.4f) < Time.time))
		{
			RaycastHit detectHit;		
			// This reduces to the camera's forward vector; the ray reaches 2 units and hits only
			// rayMask layers.
			Vector3 fwd = (Camera.main.transform.position + (Camera.main.transform.forward * 5)) - Camera.main.transform.position;
			if (Physics.Raycast(Camera.main.transform.position, fwd.normalized, out detectHit, 2f, rayMask))
			{
				if (detectHit.collider.gameObject.tag == "PickUp")
				{
					if(pickUpBtnState&&Input.GetKey(use))
					{
						detectHit.collider.SendMessageUpwards("PickUpItem", SendMessageOptions.DontRequireReceiver);
						// One pickup per press: the key must be let go before the next.
						pickUpBtnState = false;
					}
					else if(!Input.GetKey(use))
					{
						pickUpBtnState = true;
					}
				}
			}
		}

	}
	/// <summary>
	/// Collects the managers, then loads the armour whose id matches the equipped one; if several
	/// match, the last one wins.
	/// </summary>
	void Start()
	{
		mPlayerPropsManager = gameObject.transform.parent.gameObject.GetComponent<PlayerPropsManager>();
		mStoryController = GameObject.Find("StoryController").GetComponent<StoryController>();
		damageHasReceived = 0;
		proofPoints = -1;

		maxmumProofPoints = GameSetting.GetInstance().weaponConfiguration.bulletProofs[GameSetting.GetInstance().weaponConfiguration.bulletProofs.Length-1].hp;
		string id = GameSetting.GetInstance().playerConfiguration.bulletProof.itemId;
		if(id.Length>0){
			foreach(WeaponConfiguration.BulletProof b in GameSetting.GetInstance().weaponConfiguration.bulletProofs){
				if(b.id==id){
					proofPoints = b.hp;
				}
			}
		}
		if(proofPoints>0){
			currentMaxmumProofPoints = proofPoints;
		}else{
			currentMaxmumProofPoints = 0;
		}
		// A fixed step of 0.01 seconds gives 100 FixedUpdate calls per second, and frame deltas
		// are capped at a third of a second.
		Time.fixedDeltaTime = 0.01f;
		Time.maximumDeltaTime = 0.3333333f;
		Physics.minPenetrationForPenalty = 0.001f;
		Physics.IgnoreLayerCollision(11, 12);
		Physics.IgnoreLayerCollision(12, 12);
	    Physics.IgnoreLayerCollision(11, 9);
		Physics.IgnoreLayerCollision(8, 13);
		Physics.IgnoreLayerCollision(8, 12);
		Physics.IgnoreLayerCollision(8, 11);
		Physics.IgnoreLayerCollision(8, 10);
		Physics.IgnoreLayerCollision(8, 9);
		Physics.IgnoreLayerCollision(8, 21);
	    // Starts a fade-in from black (the true argument, unlike the restart and death fades).
	    GameObject LevelFade = (GameObject)Instantiate(levelLoadFadeObj);
	    LevelFade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, fadeTime, true);	

		if (crosshairEnabled)
		{
			reticleColor.a = 0.25f;
		}
		else
		{
			reticleColor.a = 0;
		}
		
		Debug.Log("isProtectMode:"+mStoryController.isProtectMode);
		// Seeds the HP and armour bars and heartbeat from starting values, just as after damage.
		mPlayerPropsManager.OnUpdateHP(hitPoints/maximumHitPoints,proofPoints/maxmumProofPoints);
		if(hitPoints/maximumHitPoints<0.3f && hitPoints>0){
			if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
				heartSource.Play();
		}else{
			heartSource.Stop();
		}
	}
	/// <summary>
	/// Refreshes the HP and armour bars when hitPoints or proofPoints are changed from outside.
	/// </summary>
	public void updateHitPoint(){
		mPlayerPropsManager.OnUpdateHP(hitPoints/maximumHitPoints,proofPoints/maxmumProofPoints);
	}
	
	private Color reticleColor = Color.white;
	float zoomStart=-2;
	
	private void UpdateReticle(bool reticleType)
	{
	}
	bool crosshairTextureState;
	/// <summary>
	/// Exact float equality; true only when health equals the maximum, as HealPlayer's clamp leaves
	/// it.
	/// </summary>
	public bool IsHpFull(){
		return hitPoints==maximumHitPoints;
	}
	/// <summary>
	/// Ignored in protect mode or when dead. For example, 90 health plus 25 heal is clamped to 100.
	/// </summary>
	public void HealPlayer(float healAmt){
		if(!mStoryController.isProtectMode){
			if(hitPoints>0){
				if((hitPoints+healAmt)>maximumHitPoints)
				{
					hitPoints = maximumHitPoints;
				}else{
					hitPoints+=healAmt;
				}
				mPlayerPropsManager.OnUpdateHP(hitPoints/maximumHitPoints,proofPoints/maxmumProofPoints);
				if(hitPoints/maximumHitPoints<0.3f && hitPoints>0){
					if(GameSetting.GetInstance().playerConfiguration.isSoundOn)
						heartSource.Play();
				}else{
					heartSource.Stop();
				}
			}
		}
	}
	/// <summary>
	/// Each fresh press toggles zoom and records zoomStart; the release check in FixedUpdate then
	/// decides whether a long hold cancels it. Does nothing while user behaviour is locked.
	/// </summary>
	public void OnAim(){
		if(!mPlayerPropsManager.lockUserBehaviour){
			Debug.Log("OnAim");
			if(!zoomStartState)
			{
				zoomStart = Time.time;
				zoomStartState = true;
				zoomEndState = false;
				if((zoomEnd-zoomStart)<0.4f)
				{
					if(zoomed == false)
					{
						zoomed = true;
					}
					else
					{
						zoomed = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// Re-enables CameraKick, which Die disabled, for one strong kick that moves 36% and then 58%
	/// toward a random target. Half a second later it disables the kick and mouse look so iTween
	/// alone moves the camera.
	/// </summary>
	IEnumerator playDieAnime(){
		((CameraKick)Camera.main.GetComponent(typeof(CameraKick))).enabled = true;
		Camera.main.GetComponent<CameraKick>().endPainKick();
		int painKickUpAmt=0,painKickSideAmt=0;
		painKickUpAmt = UnityEngine.Random.Range(100,-100);
		if(painKickUpAmt<50&&painKickUpAmt>0)
			painKickUpAmt=50;
		if(painKickUpAmt<0&&painKickUpAmt>-50)
			painKickUpAmt=-50;
		
		painKickSideAmt = UnityEngine.Random.Range(100,-100);
		if(painKickSideAmt<50&&painKickSideAmt>0)
			painKickSideAmt=50;
		if(painKickSideAmt<0&&painKickSideAmt>-50)
			painKickSideAmt=-50;
		Quaternion painKickRotation = Quaternion.Euler(Camera.main.transform.localRotation.eulerAngles - new Vector3(painKickUpAmt, painKickSideAmt, 0));
		Camera.main.GetComponent<CameraKick>().StartPainKick(Quaternion.Slerp(Camera.main.transform.localRotation, painKickRotation, 0.36f), 
														 Quaternion.Slerp(Camera.main.transform.localRotation, painKickRotation, 0.58f));
		
		yield return new WaitForSeconds(0.5f);
		
		((CameraKick)Camera.main.GetComponent(typeof(CameraKick))).enabled = false;
		((SmoothMouseLook)Camera.main.transform.parent.GetComponent(typeof(SmoothMouseLook))).enabled = false;
		// A random sign picks which way the camera falls. It drops 1.5 units and shifts 1.5 along
		// z over 1.5 seconds, then rolls to ±100 degrees locally.
		float randomDirection = (UnityEngine.Random.Range(0,2)!=0)?1:-1;
		iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position",Camera.main.transform.position+new Vector3(0,-1.5f,1.5f * randomDirection),"time",1.5f,"easetype",iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(0.5f);
		
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash("rotation",new Vector3(-40.000f,0,100f*randomDirection),"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInQuad));
		
		Debug.Log("Die Anime:"+Camera.main.gameObject.name);
	}
	
	/// <summary>
	/// Slow 8-second fade to black for a failed mission.
	/// </summary>
	public void ShowFailEffect(){		
		GameObject LevelFade = (GameObject)Instantiate(levelLoadFadeObj);
	    LevelFade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 8.0f, false);	
	}
	/// <summary>
	/// Shorter 1.5-second fade to black for a successful mission.
	/// </summary>
	public void ShowSuccessEffect(){
		GameObject LevelFade = (GameObject)Instantiate(levelLoadFadeObj);
	    LevelFade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 1.5f, false);	
	}
}
