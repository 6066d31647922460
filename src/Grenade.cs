using UnityEngine;
using System.Collections;

/// <summary>
/// The normal hand grenade: it explodes fuseTime after it is thrown and every zombie within range
/// takes its damage as a body hit.
/// </summary>
public class Grenade : MonoBehaviour {
	public float damage;
	public float range = 5;
	public float fuseTime = 2;
	protected bool exploded;

	void Start() {
		StartCoroutine(fuse());
	}

	IEnumerator fuse() {
		yield return new WaitForSeconds(fuseTime);
		Explode();
	}

	protected virtual void Explode() {
		if (!exploded) {
			exploded = true;
			damageZombies(damage);
			Destroy(gameObject);
		}
	}

	protected void damageZombies(float amount) {
		foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Zombie")) {
			if (Vector3.Distance(zombie.transform.position, transform.position) <= range) {
				zombie.SendMessage("OnBodyAttacked", amount, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
