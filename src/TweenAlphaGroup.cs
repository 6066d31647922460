using UnityEngine;

/// <summary>
/// Tweens the alpha of every widget under its object, then removes itself. Begin fades the group
/// to an alpha; added on its own, it blinks the group a few times (the out-of-ammo flash).
/// </summary>
public class TweenAlphaGroup : MonoBehaviour {
	public float duration = 1f;
	public float to;
	public bool blink = true;
	public int blinks = 3;
	UIWidget[] widgets;
	float[] from;
	float elapsed;

	public static TweenAlphaGroup Begin(GameObject go, float duration, float alpha){
		TweenAlphaGroup t = go.GetComponent<TweenAlphaGroup>();
		if(t == null){
			t = go.AddComponent<TweenAlphaGroup>();
		}else if(t.blink){
			t.Apply(0f);
		}
		t.duration = duration;
		t.to = alpha;
		t.blink = false;
		t.widgets = null;
		t.elapsed = 0;
		return t;
	}

	void Update(){
		if(widgets == null){
			widgets = GetComponentsInChildren<UIWidget>();
			from = new float[widgets.Length];
			for(int i = 0; i < widgets.Length; i++){
				from[i] = widgets[i].alpha;
			}
		}
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(t);
		if(t >= 1f){
			Destroy(this);
		}
	}

	// t is the tween's progress from 0 to 1; a blink ends back at the widgets' own alpha.
	void Apply(float t){
		if(widgets == null){
			return;
		}
		for(int i = 0; i < widgets.Length; i++){
			if(widgets[i] != null){
				widgets[i].alpha = blink ? from[i] * Mathf.Abs(Mathf.Cos(t * Mathf.PI * blinks)) : Mathf.Lerp(from[i], to, t);
			}
		}
	}
}
