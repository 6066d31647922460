using UnityEngine;

/// <summary>
/// The weapon manager: shows the weapon in LevelController.transmitObject (else the main one), opens
/// its pop-ups and buys its ammo; on the equip screen it only opens the pop-ups.
/// </summary>
public class WeaponManagerLogic : MonoBehaviour {
	public UserWeapon weapon;
	public EquipManagerLogic equipManagerLogic;
	public TopBarLogic topBarLogic;
	public UILabel nameLabel;
	public UILabel desLabel;
	public UISprite weaponSprite;
	public UIWeaponStarController star;
	// Prefabs: the buy confirmation, the comparison and the flying "+ammo" label.
	public GameObject buyConfirmObject;
	public GameObject compareObject;
	public GameObject flyingAmmoObject;

	void Start(){
		weapon = LevelController.GetInstance().transmitObject as UserWeapon;
		if(weapon == null){
			weapon = GameSetting.GetInstance().mainWeapon;
		}
		updateWeaponData(false);
	}

	public void OnBuy(){
		showBuyConfirm(weapon);
	}

	/// <summary>
	/// Ammo is bought only for an owned weapon; the bought rounds fly up from the manager.
	/// </summary>
	public void OnBuyAmmo(){
		if(weapon.hasWeapon() && GameSetting.GetInstance().buyAmmo(weapon)){
			spawn(flyingAmmoObject).GetComponent<WeaponFlyingAmmoController>().startAnim(weapon.buyAmmoCount, 1f);
			updateWeaponData(true);
		}
	}

	public void showBuyConfirm(UserWeapon weapon){
		this.weapon = weapon;
		WeaponBuyConfirmLogic confirm = spawn(buyConfirmObject).GetComponent<WeaponBuyConfirmLogic>();
		confirm.weaponManagerLogic = this;
		confirm.weapon = weapon;
		confirm.updateData();
	}

	public void showCompare(UserWeapon left, UserWeapon right){
		EquipWeaponCompareManager compare = spawn(compareObject).GetComponent<EquipWeaponCompareManager>();
		compare.leftWeapon = left;
		compare.rightWeapon = right;
		compare.UpdateData();
	}

	private GameObject spawn(GameObject prefab){
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>
	/// A weapon just bought goes into the open slot of the equip screen, else becomes the main one.
	/// </summary>
	public void OnEquip(){
		if(equipManagerLogic != null){
			equipManagerLogic.OnEquipWeapon(weapon);
			updateWeaponData(false);
		}else{
			GameSetting.GetInstance().mainWeapon = weapon;
			updateWeaponData(true);
		}
	}

	/// <summary>
	/// Shows the weapon again; after a purchase (changed) the equip table or the top bar too.
	/// </summary>
	public void updateWeaponData(bool changed){
		if(weapon != null && nameLabel != null){
			nameLabel.text = weapon.showName;
			desLabel.text = WordManager.Trim(GameSetting.GetInstance().wordManager.GetWord(weapon.description));
			weaponSprite.spriteName = weapon.name;
			star.setStar(weapon.maxLevel, weapon.level);
		}
		if(changed){
			if(equipManagerLogic != null){
				equipManagerLogic.updateData();
			}else{
				topBarLogic.updateUserInfo();
			}
		}
	}
}
