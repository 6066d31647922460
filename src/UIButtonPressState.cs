using UnityEngine;

/// <summary>
/// Shows the button's art named as this object, with "_press" added while it is held.
/// </summary>
public class UIButtonPressState : MonoBehaviour {
	void OnPress(bool isPressed){
		GetComponentInChildren<UISprite>().spriteName = isPressed ? name + "_press" : name;
	}
}
