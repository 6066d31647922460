using UnityEngine;

/// <summary>
/// Shows bite marks over the screen when a dog or flying zombie bites, then fades them out.
/// </summary>
public class DogBitController : MonoBehaviour {
	public UISprite bitSprite;
	public float showTime = 1.5f;
	public float fadeTime = 1f;
	float hideTime;

	public void ShowBit(){
		hideTime = Time.time + showTime;
	}

	void Update(){
		bitSprite.alpha = Mathf.Clamp01((hideTime - Time.time) / fadeTime);
	}
}
