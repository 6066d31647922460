// Stand-in for UnityEngine.LayerMask: a bit mask of layers, and the layer-name table (the host fills layerNames).
namespace UnityEngine
{
	public struct LayerMask
	{
		public static string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
		int mask;
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.mask = i; return m; }
		public static int NameToLayer(string name) { return string.IsNullOrEmpty(name) ? -1 : System.Array.IndexOf(layerNames, name); }
	}
}
