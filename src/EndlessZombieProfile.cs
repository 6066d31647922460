/*
 * Carries two rate values that the generator hands to each spawned zombie.
 */
using UnityEngine;

public class EndlessZombieProfile {

	public float hp_rate;
	public float attack_Rate;
}
