using UnityEngine;

public class ExampleGotHitComponent : MonoBehaviour
{
	private AIBehaviors					fsm;
	public float						projectileDamage				= 10;
	
	// Use this for initialization
	private void Awake ()
	{
		// Hits are passed to the AIBehaviors on the same object.
		fsm 	= GetComponent<AIBehaviors>();
	}
	
	public void OnStartDefending (DefendState defendState)
	{
	}

    public void OnStopDefending(DefendState defendState)
    {
    }
	
	//When hit by a projectile, take damage
	private void OnTriggerEnter (Collider col)
	{
		// Any trigger carrying a ProjectileCollider deals the fixed projectileDamage set here.
		if (col.GetComponent<ProjectileCollider>() != null)
		{
			fsm.BeHurt(projectileDamage);
		}
	}
}
