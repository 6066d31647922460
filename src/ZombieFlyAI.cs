/*
 * Drives a flying enemy from Update. It starts in Idle and switches to Move once the target is in
 * sight, or at once when sightDistance is not positive. It then flies straight ahead for
 * straightFlyDistance, after which it steers toward a stored aim point and starts the attack
 * coroutine when it comes within melee range. The shared fields state and action gate all of this:
 * the attack and hit coroutines set action and reset it to none when they finish, and Update only
 * moves the enemy or changes its animation while action is none. At zero hp the enemy dissolves
 * over time and then destroys itself. A player props manager, found by object name in Start, can
 * push a new motion speed or a new target through events.
 */
using UnityEngine;
using System.Collections;

public class ZombieFlyAI : MonoBehaviour  {

	public enum ZombieSort{
		FemaleZombie,
		MaleZombie,
		nan_jiangshi,
		nv_jiangshi,
        crawl_jiangshi,
        remote_jiangshi,
        fly_jiangshi
    };

	public Renderer mRenderer;
	public GameObject zombieObject;
	public bool isInitiative = true;
	public float angularSpeed = 1.0f;
	public bool isRandomMoveMode = true;
	public bool hasCrawl = true;
    public float hp = 100;
	public float attackPoint =1f;
	public string enemyTag = "Player";
	/// <summary>
	/// When this is zero or negative the enemy starts chasing at once; when positive it stays idle
	/// until the target is closer than this distance.
	/// </summary>
	public float sightDistance = -1;
	public float meleeAttackRange = 2f;
	/// <summary>
	/// GetMeleeAttackRange uses this smaller range instead of meleeAttackRange while the enemy is
	/// heading for an attract target.
	/// </summary>
	public float meleeAttackFollowRange=1f;
	public float attackReloadTime =0.5f;
	public float attackPrepareTime =0.5f;
	/// <summary>
	/// This is the distance still to fly along the spawn heading before steering begins. Update
	/// counts it down by each frame's step, so it usually ends slightly below zero.
	/// </summary>
	public float straightFlyDistance = 2.0f;
	public bool isLive = true;
	/// <summary>
	/// The numeric values do not follow the order of declaration. The value unknow makes the next
	/// Update reset to Idle and replay that state's animation.
	/// </summary>
	public enum State{
		Dead = 2,
		Idle = 0,
		Move = 1,
		unknow = -1
	};
	public enum Action
	{
		none = 0,
		attack,
		hit,
	};

	public State state = State.Idle;
	public Action action = Action.none;
	/// <summary>
	/// Dissolve progress from 0 to 1, passed to the shader's _Amount property.
	/// </summary>
	private float m_fTime = 0;
	private Vector3 target;
	private Transform followTarget;
	public ZombieSort zombieSort;
	private ZombieBody zombieBody;
	private string currentAnimationName;
	private bool startDissolve = false;  //true時開始溶解效果
	/// <summary>
	/// Progress grows by deltaTime times 0.5, so it reaches 1 about 2 seconds after the dissolve
	/// starts.
	/// </summary>
	private float m_fDestruktionSpeed=0.5f;		//溶解時間
	private float lastModifiedTargetTime = 0f;
	/// <summary>
	/// A random offset of up to 0.5 on x and y in the target's frame, so that several enemies aim
	/// at slightly different points.
	/// </summary>
	private Vector3 attackPositionOffset;
	private Animation animation ;
	private Shader shaderDissolve;
	private PlayerPropsManager playerPropsManager;
    // Use this for initialization
    void Start()
    {
        // The shader is looked up here, but it only replaces the material's shader once the body
        // starts to dissolve.
        shaderDissolve = Shader.Find("Dissolve/Dissolve_TexturCoords_mobile");

        if (zombieObject == null)
        {
            zombieObject = this.gameObject;
        }
        Debug.Log("init zombieObject:" + zombieObject + " " + this.gameObject);
        // The player is looked up by exact object name; if it is absent, playerPropsManager stays
        // null and the enemy goes for its follow target alone.
        GameObject playerObject = GameObject.Find("!!!FPS Player Main");
        if (playerObject != null)
        {
            playerPropsManager = playerObject.GetComponent<PlayerPropsManager>();
            // OnDestroy removes both of these subscriptions again.
            playerPropsManager.updatezombieMotionSpeedHandle += resetPlayingAnimationSpeed;
			playerPropsManager.updateZombieTargetHandle += OnUpdateZombieTarget;
			enemyTag = playerPropsManager.enemyTag;
        }
        animation = zombieObject.GetComponent<Animation>();
        resetSpeed();
        playAnimation(getAnimationName(state));
        // Start needs an object carrying enemyTag to exist at this point. The following lines
        // depend on followTarget being set here.
        followTarget = GameObject.FindGameObjectWithTag(enemyTag).transform;
        isLive = true;

        zombieBody = this.GetComponentInChildren<ZombieBody>();
	   	lastModifiedTargetTime = 0f;
		// This call must come after followTarget is assigned, because GetTargetObject falls back
		// to followTarget.
		initZombieTarget();
	   	// The random extra delay spreads attack timing between enemies; for example, 0.5 becomes
	   	// anything from 1.0 to 2.0 seconds.
	   	attackReloadTime += UnityEngine.Random.Range(0.5f,1.5f);
	   	// At 1000 degrees per second, RotateTowards can turn about 16.7 degrees per frame at 60
	   	// fps, which is fast enough to home in on an attract target.
	   	if(isZombieAttractTarget()){
			angularSpeed =1000;
		}
    }

	/// <summary>
	/// The target position is captured only here and in OnUpdateZombieTarget, so the enemy steers
	/// toward where the target stood at that moment rather than following it frame by frame. The
	/// offset is rotated by the target's rotation so that it lies in the target's facing plane.
	/// </summary>
	public void initZombieTarget(){
		if (this.gameObject != null)
		{
			action = Action.none;
		}
		target = GetTargetObject().transform.position;
		float x = UnityEngine.Random.Range(-0.5f,0.5f);
		float y = UnityEngine.Random.Range(-0.5f,0.5f);
		attackPositionOffset = new Vector3(x,y,0);
		attackPositionOffset = GetTargetObject().transform.rotation * attackPositionOffset;
	}

	/// <summary>
	/// Does the same as initZombieTarget and also raises angularSpeed, so the enemy turns quickly
	/// toward the new aim point.
	/// </summary>
	public void OnUpdateZombieTarget()
	{
		if (this.gameObject != null)
		{
			action = Action.none;
		}
		target = GetTargetObject().transform.position;
		float x = UnityEngine.Random.Range(-0.5f,0.5f);
		float y = UnityEngine.Random.Range(-0.5f,0.5f);
		attackPositionOffset = new Vector3(x,y,0);
		attackPositionOffset = GetTargetObject().transform.rotation * attackPositionOffset;
		angularSpeed = 1000;
	}
	
	/// <summary>
	/// The base speed is a random 0.8 to 1.2 unless a props manager supplies its zombieMotionSpeed.
	/// The hit clip is then scaled to 0.6 times and the walk clip to 1.6 times that speed.
	/// </summary>
	private void resetSpeed(){
		float zombieMotionSpeed = 1 + UnityEngine.Random.Range(-0.2f,0.2f);
		if (playerPropsManager != null)
		{
			zombieMotionSpeed = playerPropsManager.zombieMotionSpeed;
		}
		foreach (AnimationState anim in animation)
		{
			anim.speed = 1f * zombieMotionSpeed;
		}
    	animateWithName("hit").speed = 0.6f*zombieMotionSpeed;
    	animateWithName("walk").speed = 1.6f*zombieMotionSpeed;
    }
	
	void OnControllerColliderHit(ControllerColliderHit c)
	{
		Debug.Log("OnControllerColliderHit");
	}
	 
	void OnCollisionEnter(Collision c)
	{
		Debug.Log("OnCollisionEnter");
	}
	void OnTriggerEnter(Collider c)
	{
		Debug.Log("OnTriggerEnter");
	} 
    IEnumerator BodyDispear()
    {
        // The added Rigidbody with rotation frozen lets the dead body fall under physics without
        // tumbling.
        Rigidbody rb = this.gameObject.AddComponent<Rigidbody>();
        rb.freezeRotation = true;
        yield return new WaitForSeconds(1f);
        startDissolve = true;  //true時開始溶解效果
        // Swapping the shader and setting startDissolve makes Update drive _Amount up to 1 and
        // then destroy the object.
        mRenderer.material.shader = shaderDissolve;
        mRenderer.material.SetTexture("_DissolveSrc", (Texture)Resources.Load("Shaders/Clouds"));
    }
	/// <summary>
	/// The attack waits attackPrepareTime, plays the attack clip for its speed-scaled length,
	/// returns to idle, and waits attackReloadTime before setting action to none, which allows
	/// Update to start another attack.
	/// </summary>
	IEnumerator attackAction()
    {
		action = Action.attack;
    	string animationName = null;
		animationName =  "attack";
	    yield return new WaitForSeconds(attackPrepareTime);
    	if(animationName == null){
    		Debug.Log("Loss attackAction anime");
		}else{
    		resetSpeed();
    		animation.Play(animationName);
		}
    	yield return new WaitForSeconds(getAnimationTime(animationName));
    	playAnimation("idle");
    	yield return new WaitForSeconds(attackReloadTime);
		action = Action.none;
	}
	
	IEnumerator hitAction(string name){
		action = Action.hit;
		// Clearing the name makes Update see a mismatch once the hit ends, so it replays the
		// animation for the current state.
		currentAnimationName = null;
    	resetSpeed();
    	animation.Play (name);
    	yield return new WaitForSeconds(getAnimationTime(name));
		action = Action.none;
    }
    
    AnimationState animateWithName(string name)
    {        foreach (AnimationState anim in animation)
        {            if(anim.name == name){                return anim;            }        }        return null;
    }
	
	/// <summary>
	/// Dividing the clip length by its speed gives real seconds; for example, a 1.2 second clip at
	/// speed 0.6 lasts 2 seconds. Returns 0 when no clip has that name.
	/// </summary>
	float getAnimationTime(string name)
    {
        foreach (AnimationState anim in animation)
        {
            if (anim.name == name)
            {
				return anim.length/anim.speed;
			}
        }
		return 0f;
    }
    
    /// <summary>
    /// Returns true while any enabled clip that neither loops nor ping-pongs has not yet reached
    /// its end.
    /// </summary>
    bool isOnceAnimationPlaying()
    {
        foreach (AnimationState anim in animation)
        {
            if (anim.enabled && (anim.wrapMode != WrapMode.Loop && anim.wrapMode != WrapMode.PingPong) && anim.time < anim.length)
            {
				return true;
			}
        }
        return false;
    }
    
    string getAnimationName(State state)
    {
		switch(state){
			case State.Idle://	0
			{
				return "idle";
			}
			case State.Move://1
			{
				return "walk";
			}
			case State.Dead:{
				return "die";
			}
			default:{
				return null;
			}
		}
	}
	
    /// <summary>
    /// Update compares the result with state to decide whether the animation must change. Any
    /// unknown or null name maps to unknow and so always triggers a replay.
    /// </summary>
    State getAnimationState(string animationName)
    {
		if(animationName == null){
			return State.unknow;
		}
		else if(animationName.Equals("shamble") || animationName.Equals("walk") || animationName.Equals("run")){
			return State.Move;
		}
		else 	if(animationName.Equals("idle")){
			return State.Idle;
		}
		else  if(animationName.Equals("fallBack") || animationName.Equals("die")){
			return State.Dead;
		}
		else{
			return State.unknow;
		}       
	}
	
	void playAnimation(string name){
		resetSpeed();
		currentAnimationName = name ;
		// Only the name handed to CrossFade is remapped; currentAnimationName keeps the logical
		// name so that getAnimationState still recognises it.
		name = ObjectAnimNameMgr.GetActualAnimName(animation,name);
		animation.CrossFade(name);
	}
	
	void playQueuedAnimation(string name){
		resetSpeed();
		currentAnimationName = name ;
		animation.PlayQueued(name);
	}

	float getSpeed()
    {
        // Update multiplies this by 5, so the enemy flies at 4.5 units per second when the speed
        // ratio is 1.
        return 0.9f;
    }

	float getDistance(){
		return Vector3.Distance(zombieObject.transform.position,GetTargetObject().transform.position);
	}
	
	float getFollowTargetDistance(){
		return Vector3.Distance(zombieObject.transform.position,followTarget.position);
	}

	/// <summary>
	/// 拡張関数：ZombieAttractに応じてmeleeAttackRangeを算出
	/// </summary>
	float GetMeleeAttackRange()
	{
		// With ranges of 2 and 1, an enemy chasing an attract target while the follow target is 2
		// or more away must get within 1 of the attract target before it attacks.
		if(playerPropsManager != null && playerPropsManager.zombieAttractTarget != null && getFollowTargetDistance() >= meleeAttackRange){
			return meleeAttackFollowRange;
		}
		return meleeAttackRange;
	}

	/// <summary>
	/// ZombieAttractに応じてGameObjectを取得
	/// </summary>
	GameObject GetTargetObject()
	{
		// Uses the same condition as GetMeleeAttackRange and isZombieAttractTarget; the distance
		// in it is always measured to followTarget.
		if(playerPropsManager != null && playerPropsManager.zombieAttractTarget != null && getFollowTargetDistance() >= meleeAttackRange){
			return playerPropsManager.zombieAttractTarget.gameObject;
		}
		return followTarget.gameObject;
	}

	public void attackTarget(ZombieAIV2.AttackDirection attackDirection){
		// Damage requires the distance to be under meleeAttackRange, not the follow range, and hp
		// to be above zero. It is delivered as an ApplyDamage message to the current target
		// object.
		if(getDistance() < meleeAttackRange && hp >0){
			GetTargetObject().gameObject.SendMessage("ApplyDamage", new Damage(attackPoint, this));
		}
	}

	public void OnDestroy()
	{
		if (playerPropsManager != null)
		{
			playerPropsManager.updatezombieMotionSpeedHandle -= resetPlayingAnimationSpeed;
			playerPropsManager.updateZombieTargetHandle -= OnUpdateZombieTarget;
		}
	}
	 
	/// <summary>
	/// Setting state to unknow sends the next Update through Idle and replays the animation, and
	/// playAnimation's resetSpeed then applies the manager's new speed. A dead enemy is left
	/// untouched.
	/// </summary>
	void resetPlayingAnimationSpeed(){
		if (state != State.Dead) {
			state = State.unknow;
			currentAnimationName = null;
		}
	}

	public virtual void OnBodyAttacked(float damage)
	{
		if (state != State.Dead)
		{
			hp -= damage;
			if (hp > 0 && action != Action.hit)
			{
				// Stopping all coroutines cancels any running attack. A hit that arrives while
				// action is already hit only reduces hp. When hp reaches zero, Update handles the
				// death on the next frame instead.
				StopAllCoroutines();
				action = Action.hit;
				StartCoroutine(hitAction("hit"));
			}
		}
	}

	bool isZombieAttractTarget()
	{
		if(playerPropsManager != null && playerPropsManager.zombieAttractTarget != null && getFollowTargetDistance() >= meleeAttackRange)
		{
			return true;
		}
		else
		{
			return false;
		}
	}


	void Update()
	{
        if (state == State.unknow)
        {
            state = State.Idle;
        }

        if (state == State.Idle)
        {
            bool beginChase = false;
            if (sightDistance > 0)
            {
                if (getDistance() < sightDistance)
                {
                    beginChase = true;
                }
            }
            else
            {
                beginChase = true;
            }

            if (beginChase)
            {
                state = State.Move;
            }
        }
        if (state == State.Move && (followTarget == null || followTarget.transform == null))
        {
            state = State.Idle;
        }
        if (state == State.Move)
        {
            float distance = getDistance();
            Vector3 tempDiskVector = GetTargetObject().transform.position - transform.position;
            tempDiskVector.y = 0;
            float angle = Quaternion.Angle(Quaternion.LookRotation(tempDiskVector), transform.rotation);

            // Setting action before the coroutine starts stops later frames from starting a second
            // attack in the meantime.
            if (hp > 0 && distance < GetMeleeAttackRange() && action == Action.none)
            {
                action = Action.attack;
                StartCoroutine("attackAction");
            }
        }
        // The state check makes the death sequence run only once.
        if (hp <= 0 && state != State.Dead)
        {
            Debug.Log("Get into Dead:" + Time.frameCount);
            state = State.Dead;
            isLive = false;
            StartCoroutine("BodyDispear");
        }

        if (state != getAnimationState(currentAnimationName))
        {
            // A running attack or hit keeps its animation until it finishes, but death overrides
            // it.
            if (action == Action.none || state == State.Dead)
            {
                if (state == State.Dead)
                {
                    Debug.Log("fly zombie is playing dead:" + GetInstanceID());
                }
                string animationName = getAnimationName(state);
                playAnimation(animationName);
            }
        }

        if (startDissolve == true)
        {
            // For example, 1 second after the dissolve begins, m_fTime is 0.5.
            m_fTime += Time.deltaTime * m_fDestruktionSpeed;
            if (m_fTime >= 1)
            {
                Destroy(this.gameObject);
            }
            else
            {
                Debug.Log("startDissolve:" + m_fTime);
                mRenderer.material.SetFloat("_Amount", m_fTime);
            }
        }

        if (state == State.Move && action == Action.none)
        {
            float speedRatio = 1.0f;
            if (playerPropsManager != null)
            {
                speedRatio = playerPropsManager.zombieMotionSpeed;
            }
            if (straightFlyDistance > 0)
            {
                // At 60 fps and a ratio of 1 the step is 0.075, so a straightFlyDistance of 2.0 is
                // used up in about 27 frames.
                float delta = Time.deltaTime * getSpeed() * 5 * speedRatio;
                this.gameObject.transform.position = this.gameObject.transform.position + transform.rotation * new Vector3(0, 0, delta);
                straightFlyDistance = straightFlyDistance - delta;
            }
            else
            {
                this.gameObject.transform.position = this.gameObject.transform.position + transform.rotation * new Vector3(0, 0, Time.deltaTime * getSpeed() * 5 * speedRatio);
                Quaternion newQua =
                         Quaternion.FromToRotation(new Vector3(0, 0, 1), -this.transform.position + target + attackPositionOffset);
                newQua.eulerAngles = new Vector3(newQua.eulerAngles.x, newQua.eulerAngles.y, 0);
                Quaternion finalQua = Quaternion.RotateTowards(this.gameObject.transform.rotation, newQua, Time.deltaTime * angularSpeed);
                this.gameObject.transform.rotation = finalQua;
            }
        }

    }

}
