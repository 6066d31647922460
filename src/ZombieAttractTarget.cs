using UnityEngine;
using System.Collections;

/// <summary>
/// The thrown decoy. Zombies chase it while the player's zombieAttractTarget points at it and their
/// blows wear down its hp; at 0, or when a wave ends, it dies and the player drops it.
/// </summary>
public class ZombieAttractTarget : MonoBehaviour {
	public float hp = 100;
	private bool isDead;

	void Awake() {
		gameObject.tag = "npc_follow_target";
	}

	public void ApplyDamage(Damage d) {
		if (isDead) {
			return;
		}
		hp -= d.damage;
		if (hp <= 0) {
			StartCoroutine(die());
		}
	}

	public void ApplyDamageFromLeft(Damage d) {
		ApplyDamage(d);
	}

	public void ApplyDamageFromRight(Damage d) {
		ApplyDamage(d);
	}

	// Untagged so it is not found again; the player retargets the zombies.
	public IEnumerator die() {
		if (isDead) {
			yield break;
		}
		isDead = true;
		hp = 0;
		gameObject.tag = "Untagged";
		GameObject player = GameObject.Find("!!!FPS Player Main");
		if (player != null) {
			player.SendMessage("OnZombieAttractTargetDie");
		}
		yield return null;
		Destroy(gameObject);
	}
}
