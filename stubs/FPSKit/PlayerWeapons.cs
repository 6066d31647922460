// Stand-in for the FPS controller kit: PlayerWeapons holds the player's weapons in order and takes up one of them.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
	public int childNum = 0;
	public bool switching = false;
	public float switchTime = 0.5f;

	float switchEnd;

	// Only the chosen weapon stays active and plays its ready clip; switching holds while it is raised.
	public void SelectWeapon(int index)
	{
		childNum = index;
		for (int i = 0; i < weaponOrder.Length; i++) weaponOrder[i].SetActive(i == index);
		WeaponBehavior.PlayClip(weaponOrder[index], "GetReady");
		switching = true;
		switchEnd = Time.time + switchTime;
	}

	void Update() { if (switching && Time.time >= switchEnd) switching = false; }
}
