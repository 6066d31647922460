using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A zombie run by a state machine (idle, walk, attack, hit, die, freeWalk) on ZombieAIV2's rules.
/// </summary>
public class FSMZombieAI : MonoBehaviour {
	public enum AttackDirection { unknow, left, right }

	public Renderer[] mRenderers = new Renderer[0];
	public GameObject zombieObject;
	public float hp = 100f;
	public float attackPoint = 1f;
	public float speed = 1.2f;
	public float angularSpeed = 360;
	public string enemyTag = "Player";
	// Zero or less: the zombie leaves idle for its target at any range.
	public float sightDistance = -1;
	public float attackRange = 2;
	public float attackReloadTime = 0.5f;
	public float attackPrepareTime = 0.5f;
	// A free zombie roams until it is hit.
	public bool isFree;
	public int exp = 10;
	public int gold = 100;
	public AudioClip dieAudio;
	public bool isLive = true;
	[HideInInspector] public EndlessZombieProfile endlessZombieProfile;
	[HideInInspector] public GameObject mission;
	[HideInInspector] public NavMeshAgent agent;
	[HideInInspector] public NavMeshObstacle obstacle;
	public Func<Vector3> GetNextFreeWalkPositionDelegate;
	public IZombieEnvironment iZombieEnvironment;
	public FSMStateMachine stateMachine;
	public Dictionary<string, FSMBaseState> states;

	protected Shader shaderDissolve;
	protected GameObject storyGameObject;
	protected IStoryController iStoryController;
	protected Animation animation;
	protected Transform followTarget;
	protected ZombieHead zombieHead;
	protected ZombieBody zombieBody;

	// A hit can come between Instantiate and Start: it runs Start first, and Start runs once.
	void Start() {
		if (stateMachine == null) {
			initZombieProps();
			initStates();
		}
	}

	void Update() {
		stateMachine.FSMUpdate();
	}

	public virtual void initStates() {
		stateMachine = new FSMStateMachine();
		states = new Dictionary<string, FSMBaseState>();
		states["idle"] = new ZombieIdleState(stateMachine, this);
		states["walk"] = new ZombieWalkState(stateMachine, this);
		states["attack"] = new ZombieAttackState(stateMachine, this);
		states["die"] = new ZombieDieState(stateMachine, this);
		states["hit"] = new ZombieHitState(stateMachine, this);
		states["freeWalk"] = new ZombieFreeWalkState(stateMachine, this);
		stateMachine.changeToNextState(states[isFree ? "freeWalk" : "idle"]);
	}

	/// <summary>
	/// Finds the player's side: PlayerPropsManager and the StoryController in a story, the
	/// EndlessSniperController (reporting to its EndlessSniperSFSM) in endless mode.
	/// </summary>
	protected virtual void initZombieProps() {
		shaderDissolve = Shader.Find("Dissolve/Dissolve_TexturCoords_mobile");
		obstacle = GetComponent<NavMeshObstacle>();
		if (obstacle != null) {
			obstacle.enabled = false;
		}
		GameObject playerObject = GameObject.Find("!!!FPS Player Main");
		if (playerObject != null) {
			iZombieEnvironment = playerObject.GetComponent<PlayerPropsManager>();
			iStoryController = GameObject.Find("StoryController").GetComponent<StoryController>();
			storyGameObject = iStoryController.currentStoryGameObject;
		} else if ((playerObject = GameObject.Find("EndlessSniperController")) != null) {
			EndlessSniperController endless = playerObject.GetComponent<EndlessSniperController>();
			iZombieEnvironment = endless;
			iStoryController = endless;
			storyGameObject = endless.endlessSniperSFSM.gameObject;
		}
		if (iZombieEnvironment != null) {
			iZombieEnvironment.updatezombieMotionSpeedHandle += resetPlayingAnimationSpeed;
			iZombieEnvironment.updateZombieTargetHandle += resetZombieTarget;
			enemyTag = iZombieEnvironment.enemyTag;
		}
		// Level 9 gives hp +18 and attack +2; an endless wave then multiplies both.
		int level = GameSetting.GetInstance().playerConfiguration.GetLevel();
		hp += level * 2;
		attackPoint += level / 4;
		if (endlessZombieProfile != null) {
			hp *= endlessZombieProfile.hp_rate;
			attackPoint *= endlessZombieProfile.attack_Rate;
		}
		if (zombieObject == null) {
			zombieObject = gameObject;
		}
		animation = zombieObject.GetComponent<Animation>();
		resetAnimationSpeed();
		agent = zombieObject.GetComponent<NavMeshAgent>();
		if (agent == null) {
			agent = zombieObject.AddComponent<NavMeshAgent>();
		}
		followTarget = GameObject.FindGameObjectWithTag(enemyTag).transform;
		zombieHead = GetComponentInChildren<ZombieHead>();
		zombieBody = GetComponentInChildren<ZombieBody>();
		// 0.5 to 1.5 s more reload each, so a crowd does not strike in step.
		attackReloadTime += Random.Range(0.5f, 1.5f);
	}

	/// <summary>
	/// A blow lands only if the target is still in range: from the zombie's left hand on the
	/// player's right and the other way round, a plain ApplyDamage when the side is unknown.
	/// </summary>
	public virtual void attackTarget(AttackDirection attackDirection) {
		if (getDistance() < attackRange && hp > 0) {
			string message = "ApplyDamage";
			if (attackDirection == AttackDirection.left) {
				message = "ApplyDamageFromRight";
			} else if (attackDirection == AttackDirection.right) {
				message = "ApplyDamageFromLeft";
			}
			GetTargetObject().SendMessage(message, new Damage(attackPoint, this));
		}
	}

	public Vector3 bodyPosition() {
		return zombieBody != null ? zombieBody.transform.position : transform.position;
	}

	/// <summary>
	/// In range and facing the target within 30 degrees on the ground plane.
	/// </summary>
	public bool canMeleeAttack() {
		if (hp <= 0 || getDistance() >= attackRange) {
			return false;
		}
		Vector3 toTarget = GetTargetObject().transform.position - transform.position;
		Vector3 forward = transform.forward;
		toTarget.y = 0;
		forward.y = 0;
		return Vector3.Angle(toTarget, forward) < 30;
	}

	public float getAnimationTime(string name) {
		name = ObjectAnimNameMgr.GetActualAnimName(animation, name);
		foreach (AnimationState state in animation) {
			if (state.name == name) {
				// A slowed clip lasts longer: length 1 at speed 0.4 takes 2.5 s.
				return state.length / state.speed;
			}
		}
		return 0;
	}

	public float getDistance() {
		return Vector3.Distance(zombieObject.transform.position, GetTargetObject().transform.position);
	}

	public float getFollowTargetDistance() {
		return Vector3.Distance(zombieObject.transform.position, followTarget.position);
	}

	public virtual float getSpeed() {
		return speed;
	}

	/// <summary>
	/// The decoy wins while the real target is at least attackRange away.
	/// </summary>
	public GameObject GetTargetObject() {
		if (iZombieEnvironment != null && iZombieEnvironment.zombieAttractTarget != null && getFollowTargetDistance() >= attackRange) {
			return iZombieEnvironment.zombieAttractTarget.gameObject;
		}
		return followTarget.gameObject;
	}

	public void OnBodyAttacked(float damage) {
		Start();
		if (isLive) {
			onAttacked(damage, hitAnimName(false));
		}
	}

	/// <summary>
	/// Double damage, and every head hit counts as a head shot paying gold, the killing one too.
	/// </summary>
	public void OnHeadAttacked(float damage) {
		Start();
		if (!isLive) {
			return;
		}
		EndlessSniperController endless = iZombieEnvironment as EndlessSniperController;
		if (endless != null) {
			endless.addHeadShot(gold);
		} else if (storyGameObject != null) {
			storyGameObject.SendMessage("addHeadShot", gold);
		}
		onAttacked(damage * 2, hitAnimName(true));
	}

	/// <summary>
	/// Death comes at once; otherwise a flinch starts unless one is playing, cutting off any attack.
	/// </summary>
	private void onAttacked(float damage, string hitAnim) {
		hp -= damage;
		isFree = false;
		if (hp <= 0) {
			stateMachine.changeToNextState(states["die"]);
		} else if (hitAnim != null && stateMachine.currentState != states["hit"]) {
			((ZombieHitState)states["hit"]).animName = hitAnim;
			stateMachine.changeToNextState(states["hit"]);
		}
	}

	// Null: the zombie takes the hit without flinching.
	protected virtual string hitAnimName(bool isHead) {
		return "hit";
	}

	/// <summary>
	/// Reports the kill and its cash, stops navigation and the hit colliders, and swaps in the
	/// dissolve shader that ZombieDieState runs.
	/// </summary>
	public virtual void OnZombieDie() {
		if (iZombieEnvironment != null) {
			iZombieEnvironment.updatezombieMotionSpeedHandle -= resetPlayingAnimationSpeed;
			iZombieEnvironment.updateZombieTargetHandle -= resetZombieTarget;
		}
		if (dieAudio != null && GameSetting.GetInstance().playerConfiguration.isSoundOn) {
			AudioSource.PlayClipAtPoint(dieAudio, transform.position, 1f);
		}
		if (storyGameObject != null) {
			storyGameObject.SendMessage("addKills", exp);
			storyGameObject.SendMessage("addCash", (int)(gold * iStoryController.goldRate()));
		}
		if (obstacle != null) {
			obstacle.enabled = false;
		}
		agent.enabled = false;
		if (zombieHead != null && zombieHead.GetComponent<Collider>() != null) {
			zombieHead.GetComponent<Collider>().enabled = false;
		}
		if (zombieBody != null && zombieBody.GetComponent<Collider>() != null) {
			zombieBody.GetComponent<Collider>().enabled = false;
		}
		foreach (Renderer zombieRenderer in mRenderers) {
			zombieRenderer.material.shader = shaderDissolve;
			zombieRenderer.material.SetTexture("_DissolveSrc", (Texture) Resources.Load("Shaders/Clouds"));
		}
	}

	public void playAnimation(string name) {
		resetAnimationSpeed();
		animation.CrossFade(ObjectAnimNameMgr.GetActualAnimName(animation, name));
	}

	public void PlayAnimationNow(string name) {
		resetAnimationSpeed();
		animation.Play(ObjectAnimNameMgr.GetActualAnimName(animation, name));
	}

	// Every clip plays at the time freeze's motion speed (0.4 while frozen).
	protected virtual void resetAnimationSpeed() {
		float motionSpeed = iZombieEnvironment != null ? iZombieEnvironment.zombieMotionSpeed : 1f;
		foreach (AnimationState state in animation) {
			state.speed = motionSpeed;
		}
	}

	protected void resetPlayingAnimationSpeed() {
		resetAnimationSpeed();
	}

	// The decoy came or went: a chasing zombie stops and picks its target again.
	private void resetZombieTarget() {
		if (isLive && !isFree) {
			stateMachine.changeToNextState(states["idle"]);
		}
	}
}
