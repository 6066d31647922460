/// <summary>
/// One weapon of the table as the player has it. Ownership, level and carried ammo live in the
/// weapon's pack item (id = weapon id), so they are saved with the pack.
/// </summary>
public class UserWeapon {
	
	private WeaponConfiguration.Weapon weapon;
	private GameSetting setting;
	
	public UserWeapon(WeaponConfiguration.Weapon weapon,GameSetting setting){
		this.weapon=weapon;
		this.setting=setting;
	}
	
	public string id { get { return weapon.id; } }
	public string name { get { return weapon.name; } }
	public string showName { get { return weapon.showName; } }
	public string description { get { return weapon.description; } }
	
	private UserPack.PackItem packItem {
		get {
			return setting.GetPackItem(weapon.id);
		}
	}
	
	public bool hasWeapon(){
		UserPack.PackItem item=packItem;
		return item!=null&&item.num>0;
	}
	
	/// <summary>
	/// Level from 0 to maxLevel; 0 while not owned.
	/// </summary>
	public int level {
		get {
			UserPack.PackItem item=packItem;
			return item==null?0:item.level;
		}
	}
	
	public int maxLevel { get { return weapon.property.Length-1; } }
	public bool isTopLevel { get { return level>=maxLevel; } }
	public int unlockLevel { get { return weapon.property[0].unlockLevel; } }
	
	/// <summary>
	/// Below its unlock level a weapon can be had only for its unlock price.
	/// </summary>
	public bool isLocked { get { return setting.playerConfiguration.GetLevel()<unlockLevel; } }
	
	private WeaponConfiguration.WeaponProperty current { get { return weapon.property[level]; } }
	private WeaponConfiguration.WeaponProperty top { get { return weapon.property[maxLevel]; } }
	
	/// <summary>
	/// The level the next purchase gives: level 0 to buy, level+1 to upgrade.
	/// </summary>
	private WeaponConfiguration.WeaponProperty next {
		get {
			if(!hasWeapon()){
				return weapon.property[0];
			}
			return weapon.property[System.Math.Min(level+1,maxLevel)];
		}
	}
	
	public int damage { get { return current.damage; } }
	public double fireRate { get { return current.fireRate; } }
	public double reloadRate { get { return current.reloadRate; } }
	public double acc { get { return current.acc; } }
	// Magazine size; a weapon without one is melee.
	public int ammo { get { return current.ammo; } }
	public bool isMelee { get { return current.ammo<=0; } }
	
	/// <summary>
	/// Seconds between shots at the fastest level.
	/// </summary>
	public double minfireRate {
		get {
			double min=weapon.property[0].fireRate;
			foreach(WeaponConfiguration.WeaponProperty p in weapon.property){
				if(p.fireRate<min){
					min=p.fireRate;
				}
			}
			return min;
		}
	}
	
	// Display ratings from 0 to 1: now, at the next purchase, and at the top level.
	public float Rdamage { get { return (float)current.Rdamage; } }
	public float Racc { get { return (float)current.Racc; } }
	public float RfireRate { get { return (float)current.RfireRate; } }
	public float RreloadRate { get { return (float)current.RreloadRate; } }
	public float Rammo { get { return (float)current.Rammo; } }
	
	public float NextLevelRdamage { get { return (float)next.Rdamage; } }
	public float NextLevelRacc { get { return (float)next.Racc; } }
	public float NextLevelRfireRate { get { return (float)next.RfireRate; } }
	public float NextLevelRreloadRate { get { return (float)next.RreloadRate; } }
	public float NextLevelRammo { get { return (float)next.Rammo; } }
	
	public float maxRdamage { get { return (float)top.Rdamage; } }
	public float maxRacc { get { return (float)top.Racc; } }
	public float maxRfireRate { get { return (float)top.RfireRate; } }
	public float maxRreloadRate { get { return (float)top.RreloadRate; } }
	public float maxRammo { get { return (float)top.Rammo; } }
	
	/// <summary>
	/// Price of the next purchase: the unlock price while locked, else the buy price, and for
	/// an owned weapon the price of its next level.
	/// </summary>
	public Resource nextLevelResource {
		get {
			if(!hasWeapon()&&isLocked){
				return weapon.property[0].unLockResource;
			}
			return next.resource;
		}
	}
	
	/// <summary>
	/// Buys, unlocks or upgrades one level. False when already at the top level or too poor.
	/// </summary>
	public bool buy(){
		bool owned=hasWeapon();
		if(owned&&isTopLevel){
			return false;
		}
		Resource price=nextLevelResource;
		if(Resource.IsLess(setting.playerConfiguration.resource,price)){
			return false;
		}
		setting.playerConfiguration.resource-=price;
		if(owned){
			packItem.level++;
		}else{
			UserPack.PackItem item=packItem;
			if(item==null){
				item=new UserPack.PackItem(weapon.id,1,0);
				setting.addPackItem(item);
			}
			item.num=1;
			item.level=0;
			item.ammo=buyAmmoCount;
		}
		setting.save();
		return true;
	}
	
	/// <summary>
	/// Rounds carried, magazine included; saved with the pack.
	/// </summary>
	public int restAmmo {
		get {
			UserPack.PackItem item=packItem;
			return item==null?0:item.ammo;
		}
		set {
			UserPack.PackItem item=packItem;
			if(item!=null){
				item.ammo=value;
			}
		}
	}
	
	/// <summary>
	/// One purchase of ammo is buyClipCount magazines at pricePerClip cash each.
	/// </summary>
	public int buyAmmoCount { get { return weapon.buyClipCount*ammo; } }
	
	public Resource buyAmmoResource(){
		return new Resource(0,weapon.pricePerClip*weapon.buyClipCount);
	}
	
	public void addAmmo(){
		restAmmo+=buyAmmoCount;
	}
}
