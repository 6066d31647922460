using UnityEngine;

public class WeaponBoltRotationAndFire : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
		// Spins about the world up axis at one degree per second, whatever the frame rate.
		gameObject.transform.RotateAround (new Vector3 (0, 1, 0), Time.deltaTime * 1.0f);
	}
}
