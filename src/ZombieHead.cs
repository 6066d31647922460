using UnityEngine;

/// <summary>
/// The head's hit collider: a shot's ApplyDamage goes to the zombie above it as head damage.
/// It grows while the head-largen item works.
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
		// ZombieFlyAI has no head rule: it takes every hit on its body.
		for(Transform t = transform; t != null; t = t.parent){
			if(t.GetComponent<ZombieFlyAI>() != null){
				SendMessageUpwards("OnBodyAttacked", damage);
				return;
			}
		}
		SendMessageUpwards("OnHeadAttacked", damage);
	}
}
