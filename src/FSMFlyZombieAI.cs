/*
 * Sets up a flying zombie: it builds the state table, finds the player environment in the scene
 * and subscribes to its speed and target events, picks a jittered attack point near the target,
 * and on death cleans up, reports rewards and dissolves its renderers. The two handlers added in
 * initZombieProps are removed in OnZombieDie. The environment's target event re-runs the target
 * and offset setup and resets the machine to idle.
 */
using System;
using System.Linq;
using UnityEngine;

public class FSMFlyZombieAI : FSMZombieAI
{
    /// <summary>
    /// A random local offset of up to 0.5 on the target's x and y axes, rotated into world space by
    /// the target's rotation, so each zombie aims at a slightly different point.
    /// </summary>
    public Vector3 attackPositionOffset;

    public float straightFlyDistance = 2f;

    /// <summary>
    /// A snapshot of the target object's world position, refreshed only by initZombieTarget and
    /// OnUpdateZombieTarget.
    /// </summary>
    public Vector3 target;

    public override void initStates()
    {
        this.stateMachine = new FSMStateMachine();
        this.states = new System.Collections.Generic.Dictionary<string, FSMBaseState>();
        this.states["idle"] = new ZombieIdleState(this.stateMachine, this);
        // The "walk" key holds a fly state, so any change to "walk" runs flying movement for this
        // zombie.
        this.states["walk"] = new ZombieFlyState(this.stateMachine, this);
        this.states["attack"] = new ZombieAttackState(this.stateMachine, this);
        this.states["die"] = new ZombieDieState(this.stateMachine, this);
        this.states["hit"] = new ZombieHitState(this.stateMachine, this);
        ((ZombieAttackState) this.states["attack"]).animName = "attack";
        // Always starts in idle; there is no isFree branch here, unlike the other zombie types.
        this.stateMachine.changeToNextState(this.states["idle"]);
    }

    protected override void initZombieProps()
    {
        this.shaderDissolve = Shader.Find("Dissolve/Dissolve_TexturCoords_mobile");
        this.obstacle = base.gameObject.GetComponent<NavMeshObstacle>();
        GameObject playerObject = GameObject.Find("!!!FPS Player Main");
        if (playerObject == null)
        {
            // If the scene has no FPS player, the endless-mode controller is used, and
            // storyGameObject comes from its state machine.
            playerObject = GameObject.Find("EndlessSniperController");
            this.storyGameObject =
                playerObject.GetComponent<EndlessSniperController>().endlessSniperSFSM.gameObject;
        }
        if (playerObject != null)
        {
            // Uses PlayerPropsManager if present; otherwise the EndlessSniperController component
            // serves as the environment.
            this.iZombieEnvironment = playerObject.GetComponent<PlayerPropsManager>();
            if (this.iZombieEnvironment == null)
            {
                this.iZombieEnvironment = playerObject.GetComponent<EndlessSniperController>();
            }
            // Both handlers are added here and taken out in OnZombieDie with delegates built the
            // same way, so Delegate.Remove finds them.
            this.iZombieEnvironment.updatezombieMotionSpeedHandle = (Action) Delegate.Combine(this.iZombieEnvironment.updatezombieMotionSpeedHandle, new Action(this.resetPlayingAnimationSpeed));
            this.iZombieEnvironment.updateZombieTargetHandle = (Action) Delegate.Combine(this.iZombieEnvironment.updateZombieTargetHandle, new Action(this.OnUpdateZombieTarget));
            this.enemyTag = this.iZombieEnvironment.enemyTag;
            this.iStoryController = GameObject.Find("StoryController").GetComponent<StoryController>();
            // Even in the endless branch, storyGameObject is overwritten by the story controller's
            // current object.
            this.storyGameObject = this.iStoryController.currentStoryGameObject;
        }
        int level = GameSetting.GetInstance().playerConfiguration.GetLevel();
        if (this.zombieObject == null)
        {
            this.zombieObject = base.gameObject;
        }
        Debug.Log(string.Concat(new object[] {"init zombieObject:", this.zombieObject, " ", base.gameObject}));
        this.animation = this.zombieObject.GetComponent<Animation>();
        // Must follow the animation lookup, because resetAnimationSpeed loops over this.animation.
        this.resetAnimationSpeed();
        // Relies on enemyTag, which is only set above when an environment was found.
        this.followTarget = GameObject.FindGameObjectWithTag(this.enemyTag).transform;
        this.zombieHead = base.GetComponentInChildren<ZombieHead>();
        this.zombieBody = base.GetComponentInChildren<ZombieBody>();

        this.initZombieTarget();

        // Adds a random 0.5 to 1.5 to the reload time, so zombies created together drift apart in
        // attack timing.
        this.attackReloadTime += UnityEngine.Random.Range(0.5f, 1.5f);
        if (this.isZombieAttractTarget())
        {
            // A high turning speed applies only when an attract target exists and the zombie is at
            // or beyond attack range.
            this.angularSpeed = 1000f;
        }
    }

    public void initZombieTarget()
    {
        target = GetTargetObject().transform.position;
        float x = UnityEngine.Random.Range(-0.5f, 0.5f);
        float y = UnityEngine.Random.Range(-0.5f, 0.5f);
        attackPositionOffset = new Vector3(x, y, 0f);
        // Example: an offset of (0.3, -0.2, 0) with the target turned 90° about y becomes about
        // (0, -0.2, -0.3).
        attackPositionOffset = GetTargetObject().transform.rotation * attackPositionOffset;
    }

    private bool isZombieAttractTarget()
    {
        return this.iZombieEnvironment.zombieAttractTarget != null &&
               this.getFollowTargetDistance() >= this.attackRange;
    }

    /// <summary>
    /// Runs when the environment fires updateZombieTargetHandle. It returns the machine to idle,
    /// recomputes the target and offset as initZombieTarget does, and always sets turning speed to
    /// 1000.
    /// </summary>
    public void OnUpdateZombieTarget()
    {
        if (base.gameObject != null)
        {
            this.stateMachine.changeToNextState(this.states["idle"]);
        }
        target = GetTargetObject().transform.position;
        float x = UnityEngine.Random.Range(-0.5f, 0.5f);
        float y = UnityEngine.Random.Range(-0.5f, 0.5f);
        attackPositionOffset = new Vector3(x, y, 0f);
        attackPositionOffset = GetTargetObject().transform.rotation * attackPositionOffset;
        this.angularSpeed = 1000f;
    }

    public override void OnZombieDie()
    {
        if (this.iZombieEnvironment != null)
        {
            // new Action(this.resetPlayingAnimationSpeed) compares equal to the added delegate by
            // target and method, so this removes the earlier subscription.
            this.iZombieEnvironment.updatezombieMotionSpeedHandle = (Action) Delegate.Remove(this.iZombieEnvironment.updatezombieMotionSpeedHandle, new Action(this.resetPlayingAnimationSpeed));
            this.iZombieEnvironment.updateZombieTargetHandle = (Action) Delegate.Remove(this.iZombieEnvironment.updateZombieTargetHandle, new Action(this.OnUpdateZombieTarget));
        }
        if (this.dieAudio != null && GameSetting.GetInstance().playerConfiguration.isSoundOn)
        {
            AudioSource.PlayClipAtPoint(this.dieAudio, base.transform.position, 1f);
        }
        this.storyGameObject.SendMessage("addKills", this.exp);
        // Cash is gold multiplied by the story controller's gold rate.
        this.storyGameObject.SendMessage("addCash", this.gold * this.iStoryController.goldRate());
        foreach (Renderer zombieRenderer in this.mRenderers)
        {
            // Renderer.material gives this renderer its own material copy, so swapping the shader
            // does not change other zombies that share the asset.
            zombieRenderer.material.shader = this.shaderDissolve;
            zombieRenderer.material.SetTexture("_DissolveSrc", (Texture) Resources.Load("Shaders/Clouds"));
        }
        Rigidbody rigidbody = base.gameObject.GetComponent<Rigidbody>();
        if (rigidbody == null)
        {
            rigidbody = base.gameObject.AddComponent<Rigidbody>();
        }
        // Adds a Rigidbody if none exists, with rotation frozen, so the body can fall under
        // physics without tumbling.
        rigidbody.freezeRotation = true;
    }

    protected override void resetAnimationSpeed()
    {
        float actionTimeRatio = 1f;
        if (this.iZombieEnvironment != null)
        {
            // Every animation clip plays at the environment's motion speed, 1 when there is no
            // environment; for example, 0.5 halves every clip's speed.
            actionTimeRatio = this.iZombieEnvironment.zombieMotionSpeed;
        }
        foreach (AnimationState state in this.animation)
        {
            state.speed = (1f*actionTimeRatio);
        }
    }
}
