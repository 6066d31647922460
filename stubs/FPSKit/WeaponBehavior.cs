// Stand-in for the FPS controller kit: WeaponBehavior, one weapon: its clip and carried rounds, shots down the camera's view, reloads,
// and the clips that the game's ObjectAnimName on the weapon names.
using System.Collections;
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public float damage = 10f;
	public float range = 200f;
	public int bulletMask = ~0;
	public float fireRate = 0.5f;
	public int bulletsPerClip = 10;
	public int bulletsToReload = 10;
	public int bulletsLeft = 10;
	public int ammo = 30;
	public bool unarmed = false;
	public float meleeSwingDelay = 0f;
	public bool lastReload = false;
	public float reloadLastStartTime = 0f;
	public float reloadLastTime = 1.2f;

	bool shooting, reloading;

	// One round down the camera's view; the collider hit gets ApplyDamage(damage). The next shot waits fireRate.
	public void Fire()
	{
		if (unarmed || shooting || reloading || bulletsLeft <= 0) return;
		bulletsLeft--;
		PlayClip(gameObject, "GetFire");
		Transform view = Camera.main != null ? Camera.main.transform : transform;
		RaycastHit hit;
		if (Physics.Raycast(view.position, view.forward, out hit, range, bulletMask))
			hit.collider.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(Cooldown());
	}

	IEnumerator Cooldown()
	{
		shooting = true;
		yield return new WaitForSeconds(fireRate);
		shooting = false;
		if (bulletsLeft <= 0) reload();
	}

	// Fills the clip from the carried rounds after reloadLastTime; the player's Ironsights shows it reloading meanwhile.
	public void reload()
	{
		if (ammo > 0 && bulletsLeft < bulletsPerClip && !shooting && !reloading) StartCoroutine(Reload());
	}

	IEnumerator Reload()
	{
		Ironsights sights = (Ironsights)FindObjectOfType(typeof(Ironsights));
		reloading = lastReload = true;
		PlayClip(gameObject, "GetReLoad");
		reloadLastStartTime = Time.time;
		if (sights != null) sights.reloading = true;
		yield return new WaitForSeconds(reloadLastTime);
		int n = Mathf.Min(bulletsPerClip - bulletsLeft, ammo);
		bulletsLeft += n;
		ammo -= n;
		reloading = lastReload = false;
		if (sights != null) sights.reloading = false;
	}

	// Plays the clip that the weapon's ObjectAnimName (the game's class, so found by its base type's name) gives by getter.
	public static void PlayClip(GameObject weapon, string getter)
	{
		foreach (MonoBehaviour b in weapon.GetComponents<MonoBehaviour>())
			if (b.GetType().BaseType.Name == "ObjectAnimName") weapon.GetComponent<Animation>().Play((string)b.GetType().GetMethod(getter).Invoke(b, null));
	}
}
