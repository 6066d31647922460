using UnityEngine;

/// <summary>
/// What HUD parts and zombies read of the player: PlayerPropsManager in a story, EndlessSniperController in endless mode.
/// </summary>
public interface IPlayerState {
	Vector3 position { get; set; }
	string enemyTag { get; set; }
	bool isOver { get; }
	bool lockUserBehaviour { get; set; }
	bool showLuckAmmo { get; }
	bool IsHpFull();
}
