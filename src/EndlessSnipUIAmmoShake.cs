/*
 * Pulses a widget toward red while the UI manager's showLuckAmmo is set. Green and blue fall from
 * 1 at 2 per second, rise again once below 0.1, and rest at 1 before the next cycle.
 */
using UnityEngine;

public class EndlessSnipUIAmmoShake : MonoBehaviour {
	
	public UIWidget widget;
	public EndlessSniperUIManager endlessSniperUIManager;
	float rate;
	float speed;
	// Use this for initialization
	void Start () {
		speed = 0;
		rate = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if (rate >= 1 && endlessSniperUIManager.showLuckAmmo && speed == 0) {
			speed = -2;
		} else if (rate < 0.1f) {
			speed = 2;
		} else if (rate >=1) {
			rate = 1;
			speed = 0;
		}
		rate = rate + speed * Time.deltaTime;
		widget.color = new Color (1, rate, rate, widget.color.a);
	}
}
