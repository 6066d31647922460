// Stand-in for UnityEngine.GUI (immediate-mode labels) and GUIStyle: GUI.drawn holds the texts drawn in the current frame.
using System.Collections.Generic;
namespace UnityEngine
{
	public static class GUI
	{
		// What GUI.Label drew this frame; cleared before each OnGUI pass (the host's `show` prints it).
		public static readonly List<string> drawn = new List<string>();
		static GUI() { EngineHost.BeforeGUI += () => drawn.Clear(); }
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}
}
