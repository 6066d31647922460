using UnityEngine;

/// <summary>
/// Red screen flash when the player is hurt; the lower the health left, the stronger the flash.
/// </summary>
public class HurtFadeController : MonoBehaviour {
	public UISprite hurtSprite;
	public float fadeSpeed = 1.5f;

	// hp is the health left in percent.
	public void startHurt(int hp){
		float strength = Mathf.Lerp(1f, 0.3f, Mathf.Clamp01(hp / 100f));
		hurtSprite.alpha = Mathf.Max(hurtSprite.alpha, strength);
	}

	void Update(){
		if(hurtSprite.alpha > 0){
			hurtSprite.alpha = Mathf.Max(0f, hurtSprite.alpha - Time.deltaTime * fadeSpeed);
		}
	}

	// Turning the controller off (at the end of a mission) clears the overlay at once.
	void OnDisable(){
		if(hurtSprite != null){
			hurtSprite.alpha = 0;
		}
	}
}
