/// <summary>
/// The HUD that owns an item slot (SnipUIItemSlot): uses the item and tells the mission's enemy type.
/// </summary>
public interface IUIItemSlotCallback {
	SFSM_Sniper_Zombie.StoryEnemyType enemyType { get; }
	void OnUserItem(WeaponConfiguration.ShopItem item);
}
