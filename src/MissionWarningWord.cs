using UnityEngine;

/// <summary>
/// A warning word made from a prefab: fades in, stays for showTime seconds, fades out and removes
/// itself. SetWord gives its text; without it the prefab's own text shows.
/// </summary>
public class MissionWarningWord : MonoBehaviour {
	public UILabel label;
	public float showTime = 2f;
	public float fadeTime = 0.25f;
	float elapsed;

	public void SetWord(string word){
		label.text = word;
	}

	void Update(){
		elapsed += Time.deltaTime;
		label.alpha = Mathf.Clamp01(Mathf.Min(elapsed, showTime - elapsed) / fadeTime);
		if(elapsed >= showTime){
			Destroy(gameObject);
		}
	}
}
