/*
 * Loads the text asset named by GameSetting.RES_TEXT_ZOMBIE_WEAPON from Resources and parses it
 * with LitJson into rows. The whole table is read again each time this class is constructed.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// The weapon table from snip_zombie_weapon: one row for each level (from 0) of each weapon.
/// </summary>
public class WeaponTableData {
	
	public class WeaponTableDataRow {
		public string id;
		public string name;
		public string showName;
		public string description;
		public string feature;
		public int pricePerClip;
		public int buyClipCount;
		public int level;
		
		public int damage;
		public double fireRate;
		public double reloadRate;
		public int ammo;
		public double acc;
		public double Rdamage;
		public double RfireRate;
		public double RreloadRate;
		public double Rammo;
		public double Racc;
		
		public int gold;
		public int cash;
		public int unlockGold;
		public int unlockCash;
		public int unlockLevel;
	}
	
	public WeaponTableDataRow[] rows;
	
	public WeaponTableData(){
		TextAsset table=Resources.Load(GameSetting.RES_TEXT_ZOMBIE_WEAPON, typeof(TextAsset)) as TextAsset;
		if(table==null){
			Debug.LogError("weapon table not exists");
		}
		// The text must be a JSON array of objects whose keys are these row field names.
		rows=JsonMapper.ToObject<WeaponTableDataRow[]>(table.text);
	}
}
