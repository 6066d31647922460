using UnityEngine;

/// <summary>
/// A weapon's level as a row of stars: maxLevel stars shown, the first level of them lit.
/// </summary>
public class UIWeaponStarController : MonoBehaviour {
	public UISprite[] stars;

	public void setStar(int maxLevel, int level){
		for(int i = 0; i < stars.Length; i++){
			stars[i].gameObject.SetActive(i < maxLevel);
			stars[i].spriteName = i < level ? "star" : "star_empty";
		}
	}
}
