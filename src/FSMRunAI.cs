/*
 * Defines a running variant of the female zombie. It reuses the standard states but swaps in a
 * left-right attack and renames animations: running for walk, face-down fall for death, shambling
 * for free walk. As with the remote zombie, isFree decides whether the machine starts in idle or
 * freeWalk.
 */
using UnityEngine;

public class FSMRunAI : FSMFemaleZombieAI
{
    public override void initStates()
    {
        this.stateMachine = new FSMStateMachine();
        this.states = new System.Collections.Generic.Dictionary<string, FSMBaseState>();
        this.states["idle"] = new ZombieIdleState(this.stateMachine, this);
        this.states["walk"] = new ZombieWalkState(this.stateMachine, this);
        this.states["attack"] = new ZombieAttackLeftRightState(this.stateMachine, this);
        this.states["die"] = new ZombieDieState(this.stateMachine, this);
        this.states["hit"] = new ZombieHitState(this.stateMachine, this);
        ((ZombieDieState)this.states["die"]).animName = "fallToFace";
        ((ZombieWalkState)this.states["walk"]).animName = "zombieRun";
        this.states["freeWalk"] = new ZombieFreeWalkState(this.stateMachine, this);
        ((ZombieFreeWalkState)this.states["freeWalk"]).walkAnimName = "shamble";

        if (!this.isFree)
        {
            this.stateMachine.changeToNextState(this.states["idle"]);
        }
        else
        {
            this.stateMachine.changeToNextState(this.states["freeWalk"]);
        }
    }
}
