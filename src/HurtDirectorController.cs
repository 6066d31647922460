using UnityEngine;

/// <summary>
/// Points a hurt marker toward the attacker. This object is the pivot at the screen centre; the
/// marker sprite is its child, placed above the centre. angle 0 is straight up, -90 right, 90 left.
/// </summary>
public class HurtDirectorController : MonoBehaviour {
	public UISprite directorSprite;
	public float showTime = 1f;
	public float fadeTime = 0.5f;
	float hideTime;

	public void GotHurt(float angle){
		transform.localRotation = Quaternion.Euler(0, 0, angle);
		hideTime = Time.time + showTime;
	}

	void Update(){
		directorSprite.alpha = Mathf.Clamp01((hideTime - Time.time) / fadeTime);
	}
}
