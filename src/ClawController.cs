using UnityEngine;

/// <summary>
/// Shows claw marks on the side a zombie scratches from, then fades them out.
/// </summary>
public class ClawController : MonoBehaviour {
	public UISprite leftClaw;
	public UISprite rightClaw;
	public float showTime = 1.5f;
	public float fadeTime = 1f;
	float leftHideTime;
	float rightHideTime;

	public void ShowClaw(bool isLeft){
		if(isLeft){
			leftHideTime = Time.time + showTime;
		}else{
			rightHideTime = Time.time + showTime;
		}
	}

	void Update(){
		leftClaw.alpha = Mathf.Clamp01((leftHideTime - Time.time) / fadeTime);
		rightClaw.alpha = Mathf.Clamp01((rightHideTime - Time.time) / fadeTime);
	}
}
