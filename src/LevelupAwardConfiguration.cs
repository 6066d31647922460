using UnityEngine;
using LitJson;

/// <summary>
/// What each level-up gives, from the bundled levelupAward text: entry i on leaving level i+1.
/// Each names its shop item by id.
/// </summary>
public class LevelupAwardConfiguration {
	
	public class LevelupAward {
		public string itemId;
		public int itemNum;
		public int gold;
		public int cash;
		public WeaponConfiguration.ShopItem item;
	}
	
	public LevelupAward[] levelupAwards;
	
	public LevelupAwardConfiguration(){
		TextAsset text=Resources.Load(GameSetting.RES_TEXT_LVUPREWARD, typeof(TextAsset)) as TextAsset;
		if(text==null){
			Debug.LogError("levelup award configuration not exists");
		}
		levelupAwards=JsonMapper.ToObject<LevelupAward[]>(text.text);
		foreach(LevelupAward award in levelupAwards){
			award.item=GameSetting.GetInstance().GetItemWithId(award.itemId);
		}
	}
}
