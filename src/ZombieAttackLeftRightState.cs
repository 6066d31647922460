/*
 * Replaces the inner attack step of ZombieAttackState with one that picks at random between two
 * swing clips and strikes from the side that matches the clip, keeping the prepare and reload
 * steps.
 */
using UnityEngine;

public class ZombieAttackLeftRightState : ZombieAttackState
{
    public ZombieAttackLeftRightState(FSMStateMachine stateMachine, FSMZombieAI zombieAI) : base(stateMachine, zombieAI)
    {
    }


    /// <summary>
    /// The base constructor calls this override before any constructor body here runs; states and
    /// innerStateMachine already exist by then.
    /// </summary>
    protected override void initStates()
    {
        states["prepare"] = new PrepareState(innerStateMachine, this);
        states["attack"] = new AttackState(innerStateMachine, this);
        states["reload"] = new ReloadState(innerStateMachine, this);
    }

    private class AttackState : FSMBaseState
    {
        private string attackName;
        private ZombieAttackState parentState;
        private float startTime;
        private bool isAttackDone;

        public AttackState(FSMStateMachine stateMachine, ZombieAttackState parentState) : base(stateMachine)
        {
            this.parentState = parentState;
            // The first swing is rolled here; each entry plays the stored name and each exit rolls
            // the next one.
            attackName = Random.Range(0, 2) != 0 ? "attack2" : "attack1";
        }


        public override void DoEnter()
        {
            startTime = Time.time;
            parentState.zombieAI.playAnimation(attackName);
            isAttackDone = false;
        }

        /// <summary>
        /// The strike fires once, halfway through the clip's playback time, attack1 as left and
        /// attack2 as right; reload follows once the full time has passed.
        /// </summary>
        public override void DoExecute()
        {
            float length = parentState.zombieAI.getAnimationTime(attackName);
            if (Time.time - startTime > length)
            {
                stateMachine.changeToNextState(parentState.states["reload"]);
            }
            else if (Time.time - startTime > (length * 0.5f) && !isAttackDone)
            {
                isAttackDone = true;

                parentState.zombieAI.attackTarget(
                    attackName.Equals("attack1") ? FSMZombieAI.AttackDirection.left : FSMZombieAI.AttackDirection.right
                );
            }
        }

        public override void DoExit()
        {
            attackName = Random.Range(0, 2) != 0 ? "attack2" : "attack1";
        }
    }
}
