/*
 * Drives one zombie each frame through Idle, Move and Dead states, steering a NavMeshAgent toward
 * a target and running attack or hit reactions as coroutines that hold the action field until they
 * end. Start links it to the props manager on the object found by name, scales hp and attack by
 * level and picks a move mode. Update then changes state, swaps the agent for the obstacle around
 * attacks, and replays the clip for the current state whenever the logical clip name no longer
 * matches it. On death the agent and colliders are turned off, then a dissolve shader fades the
 * body before the object is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ZombieAIV2 : MonoBehaviour
{
    public enum Action
    {
        none,
        attack,
        hit
    }

    public enum AttackDirection
    {
        unknow,
        left,
        right
    }

    public enum MoveMode
    {
        shamble,
        walk,
        run
    }

    public enum State
    {
        Idle,
        Move,
        Dead,
        /// <summary>
        /// Marks that the clip must be chosen again: Update turns it into Idle on its next pass,
        /// and resetPlayingAnimationSpeed sets it to force a replay.
        /// </summary>
        unknow = -1
    }

    public enum ZombieSort
    {
        FemaleZombie,
        MaleZombie,
        nan_jiangshi,
        nv_jiangshi,
        crawl_jiangshi,
        remote_jiangshi,
        dog_jiangshi,
    }

    public Renderer[] mRenderers;

    public GameObject zombieObject;

    /// <summary>
    /// Agent speed per move mode, multiplied by the props manager's motion speed in Update;
    /// dog_jiangshi ignores this table and uses 3.
    /// </summary>
    public Dictionary<MoveMode, float> speedDic = new Dictionary<MoveMode, float>
    {
        {MoveMode.shamble, 0.9f},
        {MoveMode.walk, 1.2f},
        {MoveMode.run, 4f}
    };

    /// <summary>
    /// Agent turning speed in degrees per second, scaled by the same motion factor as the speed.
    /// </summary>
    public float angularSpeed = 360;

    public MoveMode moveMode = MoveMode.walk;

    public bool isRandomMoveMode = true;

    public bool hasCrawl = true;

    public float hp = 100f;

    public float attackPoint = 1f;

    public string enemyTag = "Player";

    /// <summary>
    /// Zero or below makes the zombie start chasing at once; a positive value keeps it idle until
    /// the target is nearer than this.
    /// </summary>
    public float sightDistance = -1;

    public float meleeAttackRange = 2;

    /// <summary>
    /// Idle pause after the attack clip, before another attack may start.
    /// </summary>
    public float attackReloadTime = 0.5f;

    /// <summary>
    /// Delay before the attack clip plays, while the agent speed stays 0.
    /// </summary>
    public float attackPrepareTime = 0.5f;

    public bool isInitiative = true;

    public Transform throwTransform;

    public GameObject throwObject;

    public bool isLive = true;

    public State state;

    public Action action;

    public ZombieSort zombieSort;

    /// <summary>
    /// Dissolve progress from 0 to 1, written to the shader's _Amount; at 1 the object is
    /// destroyed.
    /// </summary>
    private float m_fTime = 0;

    /// <summary>
    /// Progress per second, so the fade takes two seconds.
    /// </summary>
    private float m_fDestruktionSpeed = 0.5f;

    private NavMeshAgent agent;

    private ZombieHead zombieHead;

    private ZombieBody zombieBody;

    private Animation animation;

    /// <summary>
    /// Logical clip name last played, such as "walk", not the resolved clip name; Update maps it to
    /// a state to decide when to replay.
    /// </summary>
    private String currentAnimationName;

    private Vector3 target;

    private GameObject storyGameObject;

    private StoryController storyController;

    private bool startDissolve;

    /// <summary>
    /// Time of the last randomized destination; 0 means none yet, which forces one on the first
    /// chase frame.
    /// </summary>
    private float lastModifiedTargetTime;

    private Shader shaderDissolve;

    private PlayerPropsManager playerPropsManager;

    private NavMeshObstacle obstacle;

    /// <summary>
    /// Found by enemyTag in Start; GetTargetObject falls back to it.
    /// </summary>
    private Transform followTarget;

    /// <summary>
    /// Resolves the logical name through GetActualAnimName, then looks for a clip with exactly that
    /// name; returns null when none matches.
    /// </summary>
    private AnimationState animateWithName(String name)
    {
        name = GetActualAnimName(name);
        foreach (AnimationState state in animation)
        {
            if (state.name == name)
            {
                return state;
            }
        }

        return null;
    }

    private IEnumerator attackAction()
    {
        action = Action.attack;
        // Holds the agent still during the prepare delay; Update also keeps speed at 0 while
        // action is not none.
        agent.speed = 0;
//        动画状态
        String animationName = null;
        if (
            zombieSort == ZombieSort.FemaleZombie ||
            zombieSort == ZombieSort.MaleZombie ||
            zombieSort == ZombieSort.crawl_jiangshi
        )
        {
            // Picks attack1 or attack2 with equal odds, since the integer Range excludes its upper
            // bound.
            animationName = Random.Range(0, 2) == 0 ? "attack1" : "attack2";
        }
        if (zombieSort == ZombieSort.nv_jiangshi)
        {
            animationName = "attack";
        }
        if (zombieSort == ZombieSort.nan_jiangshi)
        {
            animationName = "attack";
        }
        if (zombieSort == ZombieSort.remote_jiangshi)
        {
            animationName = "throw";
        }
        if (zombieSort == ZombieSort.dog_jiangshi)
        {
            animationName = "attack";
        }

        yield return new WaitForSeconds(attackPrepareTime);

        if (animationName == null)
        {
            Debug.Log("Loss attackAction anime");
        }
        else
        {
            // Re-applies clip speeds so the attack clip plays at the current motion speed.
            resetSpeed();
            animationName = GetActualAnimName(animationName);
            animation.CrossFade(animationName);
        }

        // Waits the clip's length over its speed, then idles for the reload time; only after that
        // may Update start another attack.
        yield return new WaitForSeconds(getAnimationTime(animationName));
        playAnimation("idle");
        yield return new WaitForSeconds(attackReloadTime);
        action = Action.none;
    }

    public void attackTarget(AttackDirection attackDirection)
    {
        if (zombieSort == ZombieSort.remote_jiangshi)
        {
            if (throwObject != null)
            {
                GameObject projectile = Instantiate(throwObject, throwTransform.position, Quaternion.identity) as GameObject;
                projectile.SetActive(true);

                // The spawned projectile gets a new Rigidbody so gravity carries it along the arc
                // computed below.
                Rigidbody rigidbody = projectile.AddComponent<Rigidbody>();
                   
                // The force is applied at a point shifted up to 1 unit in x and z from the
                // projectile's centre, which adds spin as well as push.
                Vector3 position = projectile.transform.position;
                position.z += Random.Range(-1f, 1f);
                position.x += Random.Range(-1f, 1f);
                // The apex sits 1 to 3 above the higher of the throw origin and the target, so each
                // square root below gets a positive argument.
                float apexHeight = Mathf.Max(throwTransform.position.y, GetTargetObject().transform.position.y + 0.7f) + 2.0f + Random.Range(-1f, 1f);
                
                float targetX = GetTargetObject().transform.position.x + Random.Range(-0.25f, 0.25f);
                float targetY = GetTargetObject().transform.position.y + 0.7f;
                float targetZ = GetTargetObject().transform.position.z + Random.Range(-0.25f, 0.25f);
                
                float originalX = throwTransform.position.x;
                float originalY = throwTransform.position.y;
                float originalZ = throwTransform.position.z;

                // Each rate is a launch velocity times 100 with gravity taken as 10: rising h
                // takes sqrt(0.2h), falling from the apex to the target takes
                // sqrt(0.2(apex-targetY)), and horizontal speed is the gap over their sum. Example
                // without jitter: origin y 1 and target y 1.7 give apex 4.4, rise 0.825 s and fall
                // 0.632 s; a 5 unit x gap gives rateX about 343.
                float rateX = 100f * (targetX - originalX) / (
                                  Mathf.Sqrt((apexHeight - originalY) * .2f) +
                                  Mathf.Sqrt((apexHeight - targetY) * .2f)
                              );
                // Vertical speed sqrt(2gh) with g at 10 just reaches the apex; the example rise of
                // 3.4 gives about 825.
                float rateY = 100f * Mathf.Sqrt(20f * (apexHeight - originalY));
                float rateZ = 100f * (targetZ - originalZ) / (
                                  Mathf.Sqrt((apexHeight - originalY) * .2f) +
                                  Mathf.Sqrt((apexHeight - targetY) * .2f)
                              );
                rigidbody.AddForceAtPosition(new Vector3(rateX, rateY, rateZ), position);
            }
            else
            {
                Debug.LogError("throwObject Null");
            }
        }
        else
        {
            // Damage lands only if the target is still within melee range and this zombie is alive
            // when the call comes, so a target that stepped away during the swing takes nothing.
            if (getDistance() < meleeAttackRange && hp > 0)
            {
                // unknow sends plain ApplyDamage, a left swing sends ApplyDamageFromRight and a
                // right swing sends ApplyDamageFromLeft.
                if (attackDirection == AttackDirection.unknow)
                {
                    GetTargetObject().gameObject.SendMessage("ApplyDamage", new Damage(attackPoint, this));
                }
                else if (attackDirection == AttackDirection.left)
                {
                    GetTargetObject().gameObject.SendMessage("ApplyDamageFromRight", new Damage(attackPoint, this));
                }
                else if (attackDirection == AttackDirection.right)
                {
                    GetTargetObject().gameObject.SendMessage("ApplyDamageFromLeft", new Damage(attackPoint, this));
                }
            }
        }
    }

    /// <summary>
    /// Turns off the agent and the head and body colliders at once so the corpse neither moves nor
    /// takes hits, then after one second puts every renderer on the dissolve shader and sets
    /// startDissolve, which lets Update advance the fade.
    /// </summary>
    private IEnumerator BodyDispear()
    {
        agent.enabled = false;

        Collider headCollider = zombieHead.gameObject.GetComponent<Collider>();
        if (headCollider != null)
        {
            headCollider.enabled = false;
        }

        Collider bodyCollider = zombieBody.gameObject.GetComponent<Collider>();
        if (bodyCollider != null)
        {
            bodyCollider.enabled = false;
        }

        yield return new WaitForSeconds(1);
        startDissolve = true;

        foreach (var mRenderer in mRenderers)
        {
            mRenderer.material.shader = shaderDissolve;
            Texture texture = Resources.Load("Shaders/Clouds") as Texture;
            mRenderer.material.SetTexture("_DissolveSrc", texture);
        }
    }

    /// <summary>
    /// Returns the first clip whose name ends with ']' plus the logical name, so "idle" finds a
    /// clip named "...]idle"; returns string.Empty when no clip matches.
    /// </summary>
    private String GetActualAnimName(Animation anim, String name)
    {
        string str = "]" + name;
        foreach (AnimationState state in anim)
        {
            if (state.name.EndsWith(str))
            {
                return state.name;
            }
        }

        return string.Empty;
    }

    private String GetActualAnimName(String name)
    {
        return GetActualAnimName(animation, name);
    }

    /// <summary>
    /// Move gives the move mode's enum name, which getAnimationState maps back to Move; the two
    /// methods must agree, or Update sees a mismatch and replays the clip every frame. A state with
    /// no match, including unknow, gives null.
    /// </summary>
    private String getAnimationName(State state)
    {
        if (state == State.Idle)
        {
            return "idle";
        }
        else if (state == State.Move)
        {
            return moveMode.ToString();
        }
        else if (state == State.Dead)
        {
            if (zombieSort == ZombieSort.FemaleZombie || zombieSort == ZombieSort.MaleZombie)
            {
                return "fallBack";
            } else if (
                zombieSort == ZombieSort.nv_jiangshi ||
                zombieSort == ZombieSort.nan_jiangshi ||
                zombieSort == ZombieSort.crawl_jiangshi ||
                zombieSort == ZombieSort.remote_jiangshi ||
                zombieSort == ZombieSort.dog_jiangshi
            )
            {
                return "die";
            }
        }

        return null;
    }

    private State getAnimationState(String animationName)
    {
        if (animationName == null)
        {
            return State.unknow;
        }

        if (animationName.Equals("shamble") || animationName.Equals("walk") || animationName.Equals("run"))
        {
            return State.Move;
        }

        if (animationName.Equals("idle"))
        {
            return State.Idle;
        }

        if (animationName.Equals("fallBack") || animationName.Equals("die"))
        {
            return State.Dead;
        }

        return State.unknow;
    }

    /// <summary>
    /// Takes a logical or an already resolved name, telling them apart by ']'. Returns playback
    /// seconds as length over speed, so a 2 s clip at speed 0.6 lasts about 3.33 s; 0 when no clip
    /// matches.
    /// </summary>
    private float getAnimationTime(String name)
    {
        if (!name.Contains("]"))name = GetActualAnimName(name);
        foreach (AnimationState state in animation)
        {
            if (state.name == name)
            {
                return (state.length / state.speed);
            }
        }

        return 0;
    }

    private float getDistance()
    {
        return Vector3.Distance(zombieObject.transform.position, GetTargetObject().transform.position);
    }

    private float getFollowTargetDistance()
    {
        return Vector3.Distance(zombieObject.transform.position, followTarget.position);
    }

    /// <summary>
    /// dog_jiangshi moves at 3 before the motion factor, whatever moveMode holds.
    /// </summary>
    private float getSpeed()
    {
        if (zombieSort == ZombieSort.dog_jiangshi)
        {
            return 3;
        }
        
        return speedDic[moveMode];
    }

    /// <summary>
    /// Prefers the props manager's attract target, but only while followTarget is at least melee
    /// range away; once followTarget is within reach it takes over again. Distance, facing,
    /// steering and damage all use this choice.
    /// </summary>
    private GameObject GetTargetObject()
    {
        if (playerPropsManager.zombieAttractTarget != null && getFollowTargetDistance() >= meleeAttackRange)
        {
            return playerPropsManager.zombieAttractTarget.gameObject;
        }

        return followTarget.gameObject;
    }

    /// <summary>
    /// Subtracts the damage and, while still alive and not already reacting, stops all running
    /// coroutines, a pending attack among them, and plays a hit clip. dog_jiangshi loses hp but
    /// gets no hit reaction, and a hit during another hit only lowers hp.
    /// </summary>
    public virtual void OnBodyAttacked(float damage)
    {
        if (state == State.Dead)
        {
            return;
        }

        hp -= damage;
        if (hp > 0 && action != Action.hit && zombieSort != ZombieSort.dog_jiangshi)
        {
            StopAllCoroutines();
            action = Action.hit;
            if (
                zombieSort == ZombieSort.FemaleZombie ||
                zombieSort == ZombieSort.MaleZombie ||
                zombieSort == ZombieSort.crawl_jiangshi
            )
            {
                StartCoroutine(hitAction("hit1"));
            }
            if(
                zombieSort == ZombieSort.nv_jiangshi ||
                zombieSort == ZombieSort.nan_jiangshi ||
                zombieSort == ZombieSort.remote_jiangshi
            )
            {
                StartCoroutine(hitAction("hit"));
            }
        }
    }

    private void OnCollisionEnter(Collision c)
    {
        Debug.Log("OnCollisionEnter");
    }

    private void OnControllerColliderHit(ControllerColliderHit c)
    {
        Debug.Log("OnControllerColliderHit");
    }

    /// <summary>
    /// Removes the two handlers added in Start so the props manager no longer calls into a
    /// destroyed zombie.
    /// </summary>
    public void OnDestroy()
    {
        if (playerPropsManager != null)
        {
            playerPropsManager.updatezombieMotionSpeedHandle -= resetPlayingAnimationSpeed;
            playerPropsManager.updateZombieTargetHandle -= OnUpdateZombieTarget;
        }
    }

    /// <summary>
    /// Head hits count double, so 30 damage removes 60 hp, and the headshot is reported even when
    /// the hit kills. The reaction follows the same rules as OnBodyAttacked but uses hit2 for the
    /// first three sorts.
    /// </summary>
    public virtual void OnHeadAttacked(float damage)
    {
        if (state == State.Dead)
        {
            return;
        }

        hp -= damage * 2;
        if (storyGameObject != null)
        {
            storyGameObject.SendMessage("addHeadShot");
        }

        if (hp > 0 && action != Action.hit && zombieSort != ZombieSort.dog_jiangshi)
        {
            StopAllCoroutines();
            action = Action.hit;
            if (
                zombieSort == ZombieSort.FemaleZombie ||
                zombieSort == ZombieSort.MaleZombie ||
                zombieSort == ZombieSort.crawl_jiangshi
            )
            {
                StartCoroutine(hitAction("hit2"));
            }
            if(
                zombieSort == ZombieSort.nv_jiangshi ||
                zombieSort == ZombieSort.nan_jiangshi ||
                zombieSort == ZombieSort.remote_jiangshi
            )
            {
                StartCoroutine(hitAction("hit"));
            }
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        Debug.Log("OnTriggerEnter");
    }

    /// <summary>
    /// Clearing the action lets Update start a new attack or chase toward whatever GetTargetObject
    /// now returns.
    /// </summary>
    public void OnUpdateZombieTarget()
    {
        if (gameObject != null)
        {
            action = Action.none;
        }
    }

    /// <summary>
    /// Stores the logical name before resolving it, because Update compares the logical name with
    /// the state. playQueuedAnimation takes the same steps but queues the clip after the current
    /// one.
    /// </summary>
    private void playAnimation(String name)
    {
        resetSpeed();
        currentAnimationName = name;
        name = GetActualAnimName(name);
        animation.CrossFade(name);
    }

    private void playQueuedAnimation(String name)
    {
        resetSpeed();
        currentAnimationName = name;
        name = GetActualAnimName(name);
        animation.PlayQueued(name);
    }

    /// <summary>
    /// Runs when the props manager's motion speed changes: clearing the state and clip name makes
    /// the next Update set Idle and replay the clip through playAnimation, which re-applies speeds.
    /// A dead zombie keeps its death clip.
    /// </summary>
    private void resetPlayingAnimationSpeed()
    {
        if (state != State.Dead)
        {
            state = State.unknow;
            currentAnimationName = null;
        }
    }

    /// <summary>
    /// Sets every clip to the motion speed (1 without a props manager), then slows some clips per
    /// sort, so motion 0.5 gives nv_jiangshi idle 0.15 and hit 0.3.
    /// </summary>
    private void resetSpeed()
    {
        var motionSpeed = 1.0f;
        if (playerPropsManager != null)
        {
            motionSpeed = playerPropsManager.zombieMotionSpeed;
        }

        foreach (AnimationState state in animation)
        {
            state.speed = 1 * motionSpeed;
        }

//        nv_jiangshi
        if (zombieSort == ZombieSort.nv_jiangshi)
        {
            animateWithName("hit").speed = 0.6f * motionSpeed;
            animateWithName("idle").speed = 0.3f * motionSpeed;
        }

//        crawl_jiangshi
        if (zombieSort == ZombieSort.crawl_jiangshi)
        {
            animateWithName("hit1").speed = 0.6f * motionSpeed;
            animateWithName("hit2").speed = 0.6f * motionSpeed;
        }
    }

    /// <summary>
    /// Clearing currentAnimationName makes Update replay the state's clip once action is back to
    /// none after the hit clip's playback time.
    /// </summary>
    private IEnumerator hitAction(String name)
    {
        action = Action.hit;
        currentAnimationName = null;
        name = GetActualAnimName(name);
        resetSpeed();
        animation.CrossFade(name);
        yield return new WaitForSeconds(getAnimationTime(name));
        action = Action.none;
    }

    /// <summary>
    /// True while any enabled clip that neither loops nor ping-pongs has not yet reached its end.
    /// </summary>
    private bool isOnceAnimationPlaying()
    {
        foreach (AnimationState state in animation)
        {
            if (state.enabled &&
                state.wrapMode != WrapMode.Loop &&
                state.wrapMode != WrapMode.PingPong &&
                state.time < state.length)
            {
                return true;
            }
        }

        return false;
    }

    private void Start()
    {
        shaderDissolve = Shader.Find("Dissolve/Dissolve_TexturCoords_mobile");
        obstacle = gameObject.GetComponent<NavMeshObstacle>();
        GameObject player = GameObject.Find("!!!FPS Player Main");
        if (player != null)
        {
            playerPropsManager = player.GetComponent<PlayerPropsManager>();
            // Both subscriptions are removed in OnDestroy.
            playerPropsManager.updatezombieMotionSpeedHandle += resetPlayingAnimationSpeed;
            playerPropsManager.updateZombieTargetHandle += OnUpdateZombieTarget;
            // enemyTag must be set before the tag search for followTarget below.
            enemyTag = playerPropsManager.enemyTag;
            storyController = player.GetComponent<StoryController>();
            storyGameObject = storyController.currentStoryGameObject;
        }

        // Level scaling, e.g. level 9 gives hp +18 and attackPoint +2, since integer division
        // drops the remainder of 9/4.
        var level = GameSetting.GetInstance().playerConfiguration.GetLevel();
        hp += level * 2;
        attackPoint += level / 4;

        if (obstacle != null)
        {
            obstacle.enabled = false;
        }

        if (zombieObject == null)
        {
            zombieObject = gameObject;
        }

        Debug.Log("init zombieObject:" + zombieObject + " " + gameObject);
        // The Animation must be found before resetSpeed and playAnimation, which both iterate over
        // it.
        animation = zombieObject.GetComponent<Animation>();
        resetSpeed();
        playAnimation(getAnimationName(state));

        agent = zombieObject.GetComponent<NavMeshAgent>();
        if (agent == null)
        {
            agent = zombieObject.AddComponent<NavMeshAgent>();
        }

        agent.ActivateCurrentOffMeshLink(true);

        followTarget = GameObject.FindGameObjectWithTag(enemyTag).transform;
        if (isRandomMoveMode)
        {
            // The integer Range excludes its maximum, so this yields shamble or walk.
            moveMode = (MoveMode) Random.Range((int) MoveMode.shamble, (int) MoveMode.run);
        }

        // Every sort except FemaleZombie and MaleZombie then walks, whatever the random pick was.
        if (
            zombieSort == ZombieSort.nv_jiangshi ||
            zombieSort == ZombieSort.nan_jiangshi ||
            zombieSort == ZombieSort.crawl_jiangshi ||
            zombieSort == ZombieSort.remote_jiangshi ||
            zombieSort == ZombieSort.dog_jiangshi
            )
        {
            moveMode = MoveMode.walk;
        }

        isLive = true;

        zombieHead = GetComponentInChildren<ZombieHead>();
        zombieBody = GetComponentInChildren<ZombieBody>();
        lastModifiedTargetTime = 0;
    }

    /// <summary>
    /// Each frame runs state changes, attack start, death, clip sync, dissolve and movement in that
    /// order, so movement sees the state and action set earlier in the same frame.
    /// </summary>
    private void Update()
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

        if (state == State.Move)
        {
            float distance = getDistance();

            // Height is dropped so the angle measures only horizontal turn; an attack starts only
            // within 30 degrees.
            Vector3 zombieTowardPlayer = GetTargetObject().transform.position - transform.position;
            zombieTowardPlayer.y = 0;
            var angle = Quaternion.Angle(Quaternion.LookRotation(zombieTowardPlayer), transform.rotation);

            if (
                hp > 0 &&
                distance < meleeAttackRange && action == Action.none && angle < 30
                )
            {
                // While attacking, the agent is swapped for the obstacle so other agents path
                // around the standing zombie; the chase step below swaps back.
                agent.enabled = false;
                if (obstacle != null)
                {
                    obstacle.enabled = true;
                }

                action = Action.attack;
                // A hit's StopAllCoroutines ends this early, and hitAction then resets action
                // itself.
                StartCoroutine("attackAction");
            }

            if (followTarget == null || followTarget.transform == null)
            {
                state = State.Idle;
            }
        }

        // Runs once, since state becomes Dead; a kill and a cash reward of 100 go to the story
        // object.
        if (hp <= 0 && state != State.Dead)
        {
            Debug.Log("Get into Dead:" + Time.frameCount);
            state = State.Dead;
            isLive = false;
            if (obstacle != null)
            {
                obstacle.enabled = false;
            }

            agent.enabled = false;
            if (storyGameObject != null)
            {
                storyGameObject.SendMessage("addKills");
                storyGameObject.SendMessage("addCash", 100);
            }

            StartCoroutine("BodyDispear");
        }

        // Replays the state's clip when the logical clip name maps to another state, but not while
        // an attack or hit owns the animation, except on death.
        if (state != getAnimationState(currentAnimationName))
        {
            if (action == Action.none || state == State.Dead)
            {
                String name = getAnimationName(state);
                playAnimation(name);
            }
        }

        if (startDissolve)
        {
            // At 0.5 per second the fade reaches 1 two seconds after it starts, which is one
            // second after death.
            m_fTime += Time.deltaTime * m_fDestruktionSpeed;

            if (m_fTime >= 1)
            {
                Destroy(gameObject);
            }
            else
            {
                foreach (var mRenderer in mRenderers)
                {
                    mRenderer.material.SetFloat("_Amount", m_fTime);
                }
            }
        }

        if (state == State.Move && action == Action.none)
        {
            if (obstacle != null)
            {
                obstacle.enabled = false;
            }

            agent.enabled = true;
            float motion = 1.0f;
            if (playerPropsManager != null)
            {
                motion = playerPropsManager.zombieMotionSpeed;
            }

            agent.speed = getSpeed() * motion;
            agent.angularSpeed = angularSpeed * motion;
            target = GetTargetObject().transform.position;

            // Jitters the destination on the first chase frame and then after each 3 s gap;
            // dog_jiangshi gets only the first. The range is the squared gap on each axis over 25,
            // so 10 units apart in x allows ±4 and 2 units ±0.16. Other frames use the exact
            // target position.
            if (lastModifiedTargetTime == 0 ||
                (Time.time - lastModifiedTargetTime > 3f && zombieSort != ZombieSort.dog_jiangshi))
            {
                float xfix = Mathf.Pow(agent.gameObject.transform.position.x - GetTargetObject().transform.position.x, 2) / 25;
                float zfix = Mathf.Pow(agent.gameObject.transform.position.z - GetTargetObject().transform.position.z, 2) / 25;
                
                target.x += Random.Range(-xfix, xfix);
                target.z += Random.Range(-zfix, zfix);
                lastModifiedTargetTime = Time.time;
            }

            agent.SetDestination(target);
        }
        else
        {
            // Any other state, or an active action, holds the agent still.
            agent.speed = 0;
        }
    }
}
