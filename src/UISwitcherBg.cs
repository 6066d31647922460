using UnityEngine;

/// <summary>
/// Background of a SnipUISwitcher: rate 0 shows the "on" background, 1 the "off" one, blending
/// between while the block slides.
/// </summary>
public class UISwitcherBg : MonoBehaviour {
	public UIWidget onBg;
	public UIWidget offBg;
	float _rate;

	public float rate {
		get { return _rate; }
		set {
			_rate = Mathf.Clamp01(value);
			onBg.alpha = 1f - _rate;
			offBg.alpha = _rate;
		}
	}
}
