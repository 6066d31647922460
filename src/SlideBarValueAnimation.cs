using UnityEngine;

/// <summary>
/// Fills the slider from startValue to endValue over duration once startAnimation is set; each whole
/// unit past 1 is a level gained, so the bar starts again from empty.
/// </summary>
public class SlideBarValueAnimation : MonoBehaviour {
	public float startValue;
	public float endValue;
	public float duration = 0.5f;
	public bool startAnimation;
	UISlider slider;
	float elapsed;

	void Update(){
		if(!startAnimation){
			return;
		}
		if(slider == null){
			slider = GetComponent<UISlider>();
		}
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		float v = Mathf.Lerp(startValue, endValue, t);
		slider.sliderValue = v > 1f ? v - Mathf.Ceil(v) + 1f : v;
	}
}
