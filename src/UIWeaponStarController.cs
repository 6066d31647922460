using UnityEngine;

/// <summary>
/// A weapon's level as a row of stars: one star for each level up to maxLevel, the first level of
/// them lit.
/// </summary>
public class UIWeaponStarController : MonoBehaviour {
	public UISprite[] stars;
	public string litSprite = "star";
	public string unlitSprite = "star_empty";

	public void setStar(int maxLevel, int level){
		for(int i = 0; i < stars.Length; i++){
			stars[i].gameObject.SetActive(i < maxLevel);
			stars[i].spriteName = i < level ? litSprite : unlitSprite;
		}
	}
}
