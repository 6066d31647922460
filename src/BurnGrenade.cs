using UnityEngine;
using System.Collections;

/// <summary>
/// The fire grenade: on its first contact (or at the fuse) it stops and burns for burnTime; each
/// second every zombie in range takes an equal share of its damage.
/// </summary>
public class BurnGrenade : Grenade {
	public float burnTime = 5;

	void OnCollisionEnter(Collision c) {
		Explode();
	}

	protected override void Explode() {
		if (!exploded) {
			exploded = true;
			rigidbody.isKinematic = true;
			StartCoroutine(burn());
		}
	}

	IEnumerator burn() {
		for (int i = 0; i < burnTime; i++) {
			damageZombies(damage / burnTime);
			yield return new WaitForSeconds(1);
		}
		Destroy(gameObject);
	}
}
