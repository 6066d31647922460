using UnityEngine;

/// <summary>
/// Shows the head shot sign with its cash, at least until the weapon can fire again (fireRate).
/// </summary>
public class HeadShotUIController : MonoBehaviour {
	public UISprite headShotSprite;
	public UILabel goldLabel;
	public float fireRate;
	public float showTime = 1f;
	public float fadeTime = 0.3f;
	float hideTime;

	public void ShowHeadShot(int gold){
		goldLabel.text = "+" + gold;
		goldLabel.gameObject.SetActive(gold > 0);
		hideTime = Time.time + Mathf.Max(showTime, fireRate);
	}

	void Update(){
		float a = Mathf.Clamp01((hideTime - Time.time) / fadeTime);
		headShotSprite.alpha = a;
		goldLabel.alpha = a;
	}
}
