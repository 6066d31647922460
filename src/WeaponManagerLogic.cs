using UnityEngine;

/// <summary>
/// The weapon manager ("WeaponManagerLogic" of the weapon scene): shows one weapon, the one brought
/// in LevelController.transmitObject or else the main weapon, and takes the answer of the buy
/// confirmation (WeaponBuyConfirmLogic) opened for it.
/// </summary>
public class WeaponManagerLogic : MonoBehaviour {
	public UserWeapon weapon;
	public EquipManagerLogic equipManagerLogic;
	public UILabel nameLabel;
	public UILabel desLabel;
	public UISprite weaponSprite;
	public UIWeaponStarController star;

	void Start(){
		weapon = LevelController.GetInstance().transmitObject as UserWeapon;
		if(weapon == null){
			weapon = GameSetting.GetInstance().mainWeapon;
		}
		updateWeaponData(false);
	}

	/// <summary>
	/// A weapon just bought or unlocked goes into the open weapon slot.
	/// </summary>
	public void OnEquip(){
		equipManagerLogic.OnEquipWeapon(weapon);
		updateWeaponData(false);
	}

	/// <summary>
	/// Shows the weapon again; after an upgrade (changed) the equip table and top bar too.
	/// </summary>
	public void updateWeaponData(bool changed){
		if(weapon != null){
			nameLabel.text = weapon.showName;
			desLabel.text = WordManager.Trim(GameSetting.GetInstance().wordManager.GetWord(weapon.description));
			weaponSprite.spriteName = weapon.name;
			star.setStar(weapon.maxLevel, weapon.level);
		}
		if(changed){
			equipManagerLogic.updateData();
		}
	}
}
