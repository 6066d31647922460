using UnityEngine;

/// <summary>
/// The body's hit collider: a shot's ApplyDamage goes to the zombie above it as body damage.
/// </summary>
public class ZombieBody : MonoBehaviour {
	void ApplyDamage(float damage){
		for(Transform t = transform; t != null; t = t.parent){
			FSMZombieAI fsmZombieAI = t.GetComponent<FSMZombieAI>();
			if(fsmZombieAI != null){
				fsmZombieAI.OnBodyAttacked(damage);
				return;
			}
			ZombieAIV2 zombieAIV2 = t.GetComponent<ZombieAIV2>();
			if(zombieAIV2 != null){
				zombieAIV2.OnBodyAttacked(damage);
				return;
			}
			ZombieFlyAI zombieFlyAI = t.GetComponent<ZombieFlyAI>();
			if(zombieFlyAI != null){
				zombieFlyAI.OnBodyAttacked(damage);
				return;
			}
		}
	}
}
