using UnityEngine;

/// <summary>
/// Counts the label from startNum up to endNum over duration once startAnimation is set.
/// </summary>
public class WordCountAnimation : MonoBehaviour {
	public int startNum;
	public int endNum;
	public bool startAnimation;
	public float duration = 0.5f;
	UILabel label;
	float elapsed;

	void Update(){
		if(label == null){
			label = GetComponent<UILabel>();
		}
		float t = 0;
		if(startAnimation){
			elapsed += Time.deltaTime;
			t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		}
		label.text = Mathf.RoundToInt(Mathf.Lerp(startNum, endNum, t)).ToString();
	}
}
