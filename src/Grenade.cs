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
	public GameObject explosion;
	public AudioClip explosionSound;
	protected bool exploded;

	void Start() {
		StartCoroutine(fuse());
	}

	IEnumerator fuse() {
		yield return new WaitForSeconds(fuseTime);
		Explode();
	}

	protected virtual void Explode() {
		if (burst()) {
			damageZombies(damage);
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Shows the explosion and plays its sound once; false when it has already gone off.
	/// </summary>
	protected bool burst() {
		if (exploded) {
			return false;
		}
		exploded = true;
		if (explosion != null) {
			Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 3);
		}
		if (explosionSound != null && GameSetting.GetInstance().playerConfiguration.isSoundOn) {
			AudioSource.PlayClipAtPoint(explosionSound, transform.position);
		}
		return true;
	}

	/// <summary>
	/// Sends ApplyDamage to the body collider of each zombie within range, as a bullet does.
	/// </summary>
	protected void damageZombies(float amount) {
		foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Zombie")) {
			if (Vector3.Distance(zombie.transform.position, transform.position) <= range) {
				ZombieBody body = zombie.GetComponentInChildren<ZombieBody>();
				if (body != null) {
					body.SendMessage("ApplyDamage", amount, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
