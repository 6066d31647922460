using UnityEngine;

/// <summary>
/// Shows a button's pressed art while it is held. The button's sprite is named as this object
/// (EquipCharacterCell renames it with the art it sets); the pressed sprite adds pressedSuffix.
/// </summary>
public class UIButtonPressState : MonoBehaviour {
	public UISprite target;
	public string pressedSuffix = "_press";

	void OnPress(bool isPressed){
		if(target == null){
			target = GetComponentInChildren<UISprite>();
		}
		target.spriteName = isPressed ? name + pressedSuffix : name;
	}
}
