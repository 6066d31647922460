using UnityEngine;

/// <summary>
/// Shows the current kill streak ("x3") for a while; a single kill is no streak and shows nothing.
/// </summary>
public class KillStreakUIController : MonoBehaviour {
	public UISprite streakSprite;
	public UILabel numLabel;
	public float showTime = 1.5f;
	public float fadeTime = 0.5f;
	public float popTime = 0.2f;
	float hideTime;
	float popStartTime = -1f;
	Vector3 baseScale;

	void Start(){
		baseScale = numLabel.transform.localScale;
	}

	public void ShowKillStreak(int num){
		if(num < 2){
			return;
		}
		numLabel.text = "x" + num;
		hideTime = Time.time + showTime;
		popStartTime = Time.time;
	}

	void Update(){
		float a = Mathf.Clamp01((hideTime - Time.time) / fadeTime);
		streakSprite.alpha = a;
		numLabel.alpha = a;
		float pop = popStartTime < 0 ? 0 : Mathf.Clamp01(1f - (Time.time - popStartTime) / popTime);
		float k = 1f + 0.5f * pop;
		numLabel.transform.localScale = new Vector3(baseScale.x * k, baseScale.y * k, baseScale.z);
	}
}
