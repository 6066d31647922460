using UnityEngine;

/// <summary>
/// The body's hit collider: a shot's ApplyDamage goes to the zombie above it as body damage.
/// </summary>
public class ZombieBody : MonoBehaviour {
	void ApplyDamage(float damage){
		SendMessageUpwards("OnBodyAttacked", damage);
	}
}
