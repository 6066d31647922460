/*
 * Defines a ranged zombie. Its attack state plays "throw", and attackTarget spawns a copy of
 * throwObject and launches it toward the target with one physics force. The isFree flag chooses
 * between starting idle and starting in free walk.
 */
using UnityEngine;

public class FSMRemoteZombieAI : FSMZombieAI
{
    public Transform throwTransform;
    public GameObject throwObject;

    public override void attackTarget(FSMZombieAI.AttackDirection attackDirection)
    {
        // Throws only while hp is positive and a projectile is assigned.
        if(this.hp > 0 && this.throwObject != null)
        {
            UnityEngine.GameObject tBomb =
                UnityEngine.MonoBehaviour.Instantiate(this.throwObject, throwTransform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            tBomb.SetActive(true);
            Rigidbody tRigidBody = tBomb.AddComponent<UnityEngine.Rigidbody>();
            Vector3 startPosition = tBomb.transform.position;
            Vector3 endPosition = this.GetTargetObject().gameObject.transform.position;

            float fallingTime = 0.5f;
            float offsetX = startPosition.x - endPosition.x;
            float offsetY = startPosition.y - endPosition.y;
            float offsetZ = startPosition.z - endPosition.z;

            // The force is proportional to displacement divided by fallingTime. For a start of
            // (0,2,10) and an end of (0,0,0): x is 0, z = -150·10/0.5 = -3000, and y = 800·0.5 -
            // 150·2/0.5 = -200.
            float v0x = -150.0f * offsetX / fallingTime;
            float v0z = -150.0f * offsetZ / fallingTime;

            float v0y = 800.0f * fallingTime - 150.0f * offsetY / fallingTime;

            // Applied once, at the spawn point; after that, the Rigidbody's physics carries the
            // projectile.
            tRigidBody.rigidbody.AddForceAtPosition(new Vector3(v0x, v0y, v0z), startPosition);
        }
    }

    public override void initStates()
    {
        this.stateMachine = new FSMStateMachine();
        this.states = new System.Collections.Generic.Dictionary<string, FSMBaseState>();
        this.states["idle"] = new ZombieIdleState(this.stateMachine, this);
        this.states["walk"] = new ZombieWalkState(this.stateMachine, this);
        this.states["attack"] = new ZombieAttackState(this.stateMachine, this);
        this.states["die"] = new ZombieDieState(this.stateMachine, this);
        this.states["hit"] = new ZombieHitState(this.stateMachine, this);
        ((ZombieAttackState)this.states["attack"]).animName = "throw";
        this.states["freeWalk"] = new ZombieFreeWalkState(this.stateMachine, this);

        // Free zombies begin wandering in freeWalk; the others wait in idle.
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
