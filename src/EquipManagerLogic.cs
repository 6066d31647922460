using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The equip screen: a click on a slot (EquipItemFrame) opens it, and the table lists what fits it.
/// </summary>
public class EquipManagerLogic : MonoBehaviour {
	public string lastForceSlotName = "mainWeaponSlot";
	// The highlight that sits on the open slot.
	public GameObject forceSign;
	public WeaponManagerLogic weaponManagerLogic;
	public TopBarLogic topBarLogic;
	public UIGrid grid;
	// Cell prefabs, one of each kind.
	public GameObject weaponCell;
	public GameObject itemCell;
	public GameObject characterCell;
	// The grenade slot's and then each item slot's icon and count; an empty slot shows neither.
	public UISprite[] slotIcons;
	public EuiqpItemNumController[] slotNums;

	void Start(){
		updateData();
	}

	public void SetForceSlot(GameObject slot, string slotName){
		// A locked slot opens once it is paid for.
		PlayerConfiguration.EquipSlot equipSlot = slotWithName(slotName);
		if(equipSlot != null && equipSlot.unlockState == 0 && !GameSetting.GetInstance().unlockSlot(equipSlot)){
			return;
		}
		if(forceSign != null){
			forceSign.transform.parent = slot.transform;
			forceSign.transform.localPosition = Vector3.zero;
		}
		lastForceSlotName = slotName;
		updateData();
	}

	/// <summary>
	/// Builds the table of the open slot again, and the top bar.
	/// </summary>
	public void updateData(){
		GameSetting setting = GameSetting.GetInstance();
		WeaponConfiguration config = setting.weaponConfiguration;
		for(int i = grid.transform.childCount - 1; i >= 0; i--){
			Transform t = grid.transform.GetChild(i);
			t.parent = null;
			Destroy(t.gameObject);
		}
		if(lastForceSlotName.EndsWith("WeaponSlot")){
			foreach(UserWeapon weapon in setting.weapons){
				EquipTableWeaponCell cell = spawn(weaponCell, weapon.name).GetComponent<EquipTableWeaponCell>();
				cell.manager = this;
				cell.weapon = weapon;
				cell.updateData();
			}
		}else if(lastForceSlotName == "characterSlot"){
			List<WeaponConfiguration.ShopItem> gear = new List<WeaponConfiguration.ShopItem>();
			gear.AddRange(config.bulletProofs);
			gear.AddRange(config.gloves);
			gear.Add(config.goldenClip);
			gear.Add(config.goldenBullet);
			foreach(WeaponConfiguration.ShopItem item in gear){
				EquipCharacterCell cell = spawn(characterCell, item.altasName).GetComponent<EquipCharacterCell>();
				cell.manager = this;
				cell.characterItem = item;
				cell.updateData();
			}
		}else{
			WeaponConfiguration.ShopItem[] items = lastForceSlotName == "grenadeSlot"
				? new WeaponConfiguration.ShopItem[]{config.normalGrenade, config.highGrenade, config.burnGrenade}
				: new WeaponConfiguration.ShopItem[]{config.healthRecover, config.timeFreeze, config.headLargen, config.zombieAttractTarget};
			foreach(WeaponConfiguration.ShopItem item in items){
				EquipTableItemCell cell = spawn(itemCell, item.altasName).GetComponent<EquipTableItemCell>();
				cell.manager = this;
				cell.item = item;
				cell.equipAction = equipToSlot;
				cell.updateData();
			}
		}
		grid.Reposition();
		for(int i = 0; i < slotNums.Length; i++){
			PlayerConfiguration.EquipSlot slot = i == 0 ? setting.playerConfiguration.grenade : setting.playerConfiguration.itemSlots[i - 1];
			WeaponConfiguration.ShopItem item = setting.GetItemWithId(slot.itemId);
			slotIcons[i].enabled = item != null;
			slotIcons[i].spriteName = item == null ? "" : item.altasName;
			slotNums[i].setNum(item == null ? -1 : setting.getPackItemNum(item.id));
		}
		topBarLogic.updateUserInfo();
	}

	// A cell in the grid, named after what it shows.
	private GameObject spawn(GameObject prefab, string name){
		GameObject go = (GameObject)Instantiate(prefab);
		go.name = name;
		go.transform.parent = grid.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	private PlayerConfiguration.EquipSlot slotWithName(string slotName){
		PlayerConfiguration player = GameSetting.GetInstance().playerConfiguration;
		if(slotName == "mainWeaponSlot") return player.leftWeapon;
		if(slotName == "secondWeaponSlot") return player.rightWeapon;
		if(slotName == "grenadeSlot") return player.grenade;
		if(slotName.StartsWith("itemSlot")) return player.itemSlots[itemSlotIndex(slotName)];
		return null;
	}

	private int itemSlotIndex(string slotName){
		return int.Parse(slotName.Substring("itemSlot".Length));
	}

	/// <summary>
	/// The item in the open grenade or item slot; null for the other slots or an empty one.
	/// </summary>
	public WeaponConfiguration.ShopItem currentForceItemSlotShopItem(){
		if(lastForceSlotName == "grenadeSlot" || lastForceSlotName.StartsWith("itemSlot")){
			return GameSetting.GetInstance().GetItemWithId(slotWithName(lastForceSlotName).itemId);
		}
		return null;
	}

	private void equipToSlot(WeaponConfiguration.ShopItem item){
		if(lastForceSlotName == "grenadeSlot"){
			GameSetting.GetInstance().equipGrenade(item);
			GameSetting.GetInstance().save();
		}else{
			GameSetting.GetInstance().equipItem(item, itemSlotIndex(lastForceSlotName));
		}
		updateData();
	}

	public void OnBuyItems(WeaponConfiguration.ShopItem item){
		if(GameSetting.GetInstance().buyItems(item, 1)){
			updateData();
		}
	}

	/// <summary>
	/// Gear just bought is worn at once when nothing of its kind is.
	/// </summary>
	public void OnBuyCharacter(WeaponConfiguration.ShopItem item){
		if(GameSetting.GetInstance().buyCharacter(item)){
			GameSetting.GetInstance().tryEquipCharacter(item);
			updateData();
		}
	}

	public void OnEquipCharacter(WeaponConfiguration.ShopItem item){
		GameSetting.GetInstance().equipCharacter(item);
		updateData();
	}

	/// <summary>
	/// Puts the weapon in the open weapon slot; the main slot unless the second one is open.
	/// </summary>
	public void OnEquipWeapon(UserWeapon weapon){
		if(lastForceSlotName == "secondWeaponSlot"){
			GameSetting.GetInstance().secondWeapon = weapon;
		}else{
			GameSetting.GetInstance().mainWeapon = weapon;
		}
		updateData();
	}

	/// <summary>
	/// Asks whether to buy, unlock or upgrade the weapon; the weapon manager takes the answer.
	/// </summary>
	public void showBuyConfirm(UserWeapon weapon){
		weaponManagerLogic.showBuyConfirm(weapon);
	}

	/// <summary>
	/// Compares the weapon in the open slot (left) with this one (right).
	/// </summary>
	public void ShowCompare(UserWeapon weapon){
		weaponManagerLogic.showCompare(lastForceSlotName == "secondWeaponSlot" ? GameSetting.GetInstance().secondWeapon : GameSetting.GetInstance().mainWeapon, weapon);
	}
}
