using UnityEngine;

/// <summary>
/// One award entry of a popup: the item's picture and its count.
/// </summary>
public class LevelupItemController : MonoBehaviour {
	public UISprite itemSprite;
	public UILabel numLabel;
}
