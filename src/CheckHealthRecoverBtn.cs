using UnityEngine;

/// <summary>
/// Added by SnipUIManager to the item slot holding the health kit: a kit cannot be used at full
/// health or once the player is over, so the slot is greyed and refuses clicks until then.
/// </summary>
public class CheckHealthRecoverBtn : MonoBehaviour {
	public IPlayerState iPlayerState;
	SnipUIItemSlot slot;
	bool blocked;

	void Start(){
		slot = GetComponent<SnipUIItemSlot>();
	}

	void Update(){
		if(iPlayerState == null || slot.item != GameSetting.GetInstance().weaponConfiguration.healthRecover){
			return;
		}
		bool block = iPlayerState.isOver || iPlayerState.IsHpFull();
		if(block){
			slot.itemEable = false;
			slot.sprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}else if(blocked){
			// The slot's own rules (count owned, protect mission) decide again once health is down.
			slot.updateData();
		}
		blocked = block;
	}
}
