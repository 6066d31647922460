using UnityEngine;

/// <summary>
/// Shows the current kill streak ("x3") for a while; a single kill is no streak and shows nothing.
/// </summary>
public class KillStreakUIController : MonoBehaviour {
	public UISprite streakSprite;
	public UILabel numLabel;
	public float showTime = 1.5f;
	public float fadeTime = 0.5f;
	float hideTime;

	public void ShowKillStreak(int num){
		if(num < 2){
			return;
		}
		numLabel.text = "x" + num;
		hideTime = Time.time + showTime;
	}

	void Update(){
		float a = Mathf.Clamp01((hideTime - Time.time) / fadeTime);
		streakSprite.alpha = a;
		numLabel.alpha = a;
	}
}
