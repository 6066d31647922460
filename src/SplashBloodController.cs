using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the blood splash sprites under the HUD; each SplashBlood call shows one that is not showing.
/// </summary>
public class SplashBloodController : MonoBehaviour {
	private SplashBlood[] bloods;

	void Start() {
		bloods = GetComponentsInChildren<SplashBlood>();
	}

	/// <summary>
	/// Picks at random among the idle splashes; with all of them showing the call is ignored.
	/// </summary>
	public void SplashBlood() {
		List<global::SplashBlood> idle = new List<global::SplashBlood>();
		foreach (global::SplashBlood blood in bloods) {
			if (!blood.isShowing()) {
				idle.Add(blood);
			}
		}
		if (idle.Count > 0) {
			idle[Random.Range(0, idle.Count)].ShowBlood();
		}
	}
}
