/*
 * Runs one attack as a small inner state machine inside an outer zombie state: entering starts
 * prepare, which idles for attackPrepareTime, then attack plays animName and strikes once partway
 * through, then reload idles for attackReloadTime before OnAttackOver returns the outer machine to
 * the zombie's idle state. The outer DoExecute ticks the inner machine each update and moves to
 * the die state once hp reaches 0, whichever inner step is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombieAttackState : FSMBaseState
{
    public FSMZombieAI zombieAI;
    public Dictionary<string, FSMBaseState> states;
    public FSMStateMachine innerStateMachine;
    public string animName;

    /// <summary>
    /// The inner machine and the states dictionary must exist before initStates runs, because
    /// overrides fill the dictionary.
    /// </summary>
    public ZombieAttackState(FSMStateMachine stateMachine, FSMZombieAI zombieAI) : base(stateMachine)
    {
        this.zombieAI = zombieAI;
        innerStateMachine = new FSMStateMachine();
        states = new Dictionary<string, FSMBaseState>();
        initStates();
    }

    public override void DoEnter()
    {
        // An animName set before entry is kept; otherwise the plain attack clip is used.
        if (animName == null)
        {
            animName = "attack";
        }

        innerStateMachine.changeToNextState(states["prepare"]);
    }

    public override void DoExecute()
    {
        // hp is checked after the inner step on every tick, so death cuts off prepare, attack or
        // reload alike.
        innerStateMachine.FSMUpdate();
        if (zombieAI.hp <= 0)
        {
            stateMachine.changeToNextState(zombieAI.states["die"]);
        }
    }

    public override void DoExit()
    {
    }

    protected virtual void initStates()
    {
        states["prepare"] = new PrepareState(innerStateMachine, this);
        states["attack"] = new AttackState(innerStateMachine, this);
        states["reload"] = new ReloadState(innerStateMachine, this);
    }

    public void OnAttackOver()
    {
        stateMachine.changeToNextState(zombieAI.states["idle"]);
    }

    protected class AttackState : FSMBaseState
    {
        private ZombieAttackState parentState;
        private float startTime;
        private bool isAttackDone;

        public AttackState(FSMStateMachine stateMachine, ZombieAttackState parentState) : base(stateMachine)
        {
            this.parentState = parentState;
        }

        public override void DoEnter()
        {
            startTime = Time.time;
            isAttackDone = false;
            parentState.zombieAI.playAnimation(parentState.animName);
        }

        /// <summary>
        /// isAttackDone limits each entry to one strike: FSMBossAI strikes at 30% of the clip's
        /// playback time and others at 50%. For a 2 s clip a boss strikes at 0.6 s and others at 1
        /// s, and reload starts after 2 s.
        /// </summary>
        public override void DoExecute()
        {
            float length = parentState.zombieAI.getAnimationTime(parentState.animName);

            var bossAI = parentState.zombieAI as FSMBossAI;
            if (Time.time - startTime > length)
            {
                stateMachine.changeToNextState(parentState.states["reload"]);
            }
            else if (bossAI != null && Time.time - startTime > (length * 0.3f) && !isAttackDone)
            {
                isAttackDone = true;

                parentState.zombieAI.attackTarget(FSMZombieAI.AttackDirection.left);
            }
            else if (Time.time - startTime > (length * 0.5f) && !isAttackDone)
            {
                isAttackDone = true;

                parentState.zombieAI.attackTarget(FSMZombieAI.AttackDirection.left);
            }
        }

        public override void DoExit()
        {
        }
    }

    protected class PrepareState : FSMBaseState
    {
        private ZombieAttackState parentState;
        private float startTime;

        public PrepareState(FSMStateMachine stateMachine, ZombieAttackState parentState) : base(stateMachine)
        {
            this.parentState = parentState;
        }


        public override void DoEnter()
        {
            startTime = Time.time;
            parentState.zombieAI.playAnimation("idle");
        }

        public override void DoExecute()
        {
            if (Time.time - startTime > parentState.zombieAI.attackPrepareTime)
            {
                stateMachine.changeToNextState(parentState.states["attack"]);
            }
        }

        public override void DoExit()
        {
        }
    }

    protected class ReloadState : FSMBaseState
    {
        private ZombieAttackState parentState;
        private float startTime;

        public ReloadState(FSMStateMachine stateMachine, ZombieAttackState parentState) : base(stateMachine)
        {
            this.parentState = parentState;
        }


        public override void DoEnter()
        {
            startTime = Time.time;
            parentState.zombieAI.playAnimation("idle");
        }

        /// <summary>
        /// Ending reload ends the whole attack; the next attack enters at prepare again through
        /// DoEnter.
        /// </summary>
        public override void DoExecute()
        {
            if (Time.time - startTime > parentState.zombieAI.attackReloadTime)
            {
                parentState.OnAttackOver();
            }
        }

        public override void DoExit()
        {
        }
    }
}
