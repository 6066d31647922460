// The GamePanel scene: the main menu. Each part is built by its own file.
public static class GamePanelScene
{
	[Scene("GamePanel")]
	static void Build(Host host)
	{
		GamePanelTop.Build(host);
		GamePanelMenus.Build(host);
		GamePanelEquip.Build(host);
	}
}
