using UnityEngine;

/// <summary>
/// Keeps the sprite on this object within bound (width, height) whatever sprite it shows: on each
/// change of sprite it is made pixel perfect, then scaled down or up evenly to fit.
/// </summary>
public class ScaleToFitBound : MonoBehaviour {
	public Vector2 bound = new Vector2(80f, 80f);
	UISprite sprite;
	string fittedName;

	void LateUpdate(){
		if(sprite == null){
			sprite = GetComponent<UISprite>();
		}
		if(sprite.spriteName == fittedName){
			return;
		}
		fittedName = sprite.spriteName;
		sprite.MakePixelPerfect();
		Vector3 s = transform.localScale;
		if(s.x > 0 && s.y > 0){
			float f = Mathf.Min(bound.x / s.x, bound.y / s.y);
			transform.localScale = new Vector3(s.x * f, s.y * f, 1f);
		}
	}
}
