using UnityEngine;

// Part of the GamePanel scene: the object the SDK sends its messages to, the top bar "Top" with gold and cash, and the main menu's logic "PanelLogic".
public static class GamePanelTop
{
	public static void Build(Host host)
	{
		Host.Obj("SomeCallBacks", null, typeof(SomeCallBacks));
		GameObject root = Host.Obj("UI Root", null, typeof(UIRoot));
		root.layer = LayerMask.NameToLayer("NGUI");
		TopBarLogic top = Host.Add<TopBarLogic>("Top", root);
		top.goldLabel = Host.Label(top.gameObject, "TopGold");
		top.cashLabel = Host.Label(top.gameObject, "TopCash");
		Host.Add<GameEntry>("PanelLogic", root).topBarLogic = top;
	}
}
