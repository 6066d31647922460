using UnityEngine;

/// <summary>
/// Pops up the head shot sign with the cash it earned. The sign stays at least until the weapon
/// can fire again (fireRate seconds), so fast weapons keep it up between head shots.
/// </summary>
public class HeadShotUIController : MonoBehaviour {
	public UISprite headShotSprite;
	public UILabel goldLabel;
	public float fireRate;
	public float showTime = 1f;
	public float fadeTime = 0.3f;
	public float popTime = 0.15f;
	float hideTime;
	float popStartTime = -1f;
	Vector3 baseScale;

	void Start(){
		baseScale = headShotSprite.transform.localScale;
	}

	public void ShowHeadShot(int gold){
		goldLabel.text = "+" + gold;
		goldLabel.gameObject.SetActive(gold > 0);
		hideTime = Time.time + Mathf.Max(showTime, fireRate);
		popStartTime = Time.time;
	}

	void Update(){
		float a = Mathf.Clamp01((hideTime - Time.time) / fadeTime);
		headShotSprite.alpha = a;
		goldLabel.alpha = a;
		// Starts at 1.5 times its size and shrinks back over popTime.
		float pop = popStartTime < 0 ? 0 : Mathf.Clamp01(1f - (Time.time - popStartTime) / popTime);
		float k = 1f + 0.5f * pop;
		headShotSprite.transform.localScale = new Vector3(baseScale.x * k, baseScale.y * k, baseScale.z);
	}
}
