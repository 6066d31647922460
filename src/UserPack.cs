/// <summary>
/// The saved inventory: items and owned weapons by id.
/// </summary>
public class UserPack {
	
	public class PackItem {
		public string id;
		public int num;
		public int level;
		// Rounds carried, magazine included (weapons only).
		public int ammo;
		
		public PackItem(){
		}
		
		public PackItem(string id,int num,int level){
			this.id=id;
			this.num=num;
			this.level=level;
		}
	}
	
	public PackItem[] pack;
}
