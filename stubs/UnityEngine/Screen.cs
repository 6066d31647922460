// Stand-in for UnityEngine.Screen: a fixed-size screen the host may resize.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;
	}
}
