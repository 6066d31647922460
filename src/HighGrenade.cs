using UnityEngine;

/// <summary>
/// The high-explosive grenade: it goes off on its first contact, the fuse only as a fallback.
/// </summary>
public class HighGrenade : Grenade {
	void OnCollisionEnter(Collision c) {
		Explode();
	}
}
