/// <summary>
/// What the health kit's slot reads of the player: PlayerPropsManager or EndlessSniperController.
/// </summary>
public interface IPlayerState {
	bool isOver { get; }
	bool IsHpFull();
}
