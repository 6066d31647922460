using UnityEngine;

/// <summary>
/// Background of a SnipUISwitcher: rate 0 shows the "on" background, 1 the "off" one.
/// </summary>
public class UISwitcherBg : MonoBehaviour {
	public UIWidget onBg;
	public UIWidget offBg;

	public float rate {
		set {
			onBg.alpha = 1f - value;
			offBg.alpha = value;
		}
	}
}
