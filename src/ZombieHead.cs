using UnityEngine;

/// <summary>
/// The head's hit collider: a shot's ApplyDamage goes to the zombie above it as head damage
/// (ZombieFlyAI takes every hit on its body). It grows while the head-largen item works.
/// </summary>
public class ZombieHead : MonoBehaviour {
	private Vector3 originalScale;
	private IZombieEnvironment environment;

	void Start(){
		originalScale = transform.localScale;
		GameObject player = GameObject.Find("!!!FPS Player Main");
		if(player != null){
			environment = player.GetComponent<PlayerPropsManager>();
		}else if((player = GameObject.Find("EndlessSniperController")) != null){
			environment = player.GetComponent<EndlessSniperController>();
		}
	}

	void Update(){
		if(environment == null){
			return;
		}
		float rate = Mathf.Max(environment.headLargenRate, 1f);
		// Endless mode only raises its flag; its heads grow twice, as the story's do.
		EndlessSniperController endless = environment as EndlessSniperController;
		if(endless != null && endless.isHeadLarge){
			rate = 2f;
		}
		transform.localScale = originalScale * rate;
	}

	void ApplyDamage(float damage){
		for(Transform t = transform; t != null; t = t.parent){
			FSMZombieAI fsmZombieAI = t.GetComponent<FSMZombieAI>();
			if(fsmZombieAI != null){
				fsmZombieAI.OnHeadAttacked(damage);
				return;
			}
			ZombieAIV2 zombieAIV2 = t.GetComponent<ZombieAIV2>();
			if(zombieAIV2 != null){
				zombieAIV2.OnHeadAttacked(damage);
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
