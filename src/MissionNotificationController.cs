using UnityEngine;

/// <summary>
/// Shows the mission's words, one line each, for showTime seconds and then fades them out.
/// </summary>
public class MissionNotificationController : MonoBehaviour {
	public UILabel label;
	public float showTime = 3f;
	public float fadeTime = 0.5f;
	float hideTime;

	public void ShowNotification(string[] words){
		label.text = string.Join("\n", words);
		hideTime = Time.time + showTime;
	}

	void Update(){
		label.alpha = Mathf.Clamp01((hideTime - Time.time) / fadeTime);
	}
}
