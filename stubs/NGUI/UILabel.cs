// Stand-in for the NGUI interface kit: UILabel keeps its text and font and measures the printed text.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;

	// Printed size in units of the font height: a narrow glyph is half as wide as high, a wide (CJK) glyph as wide as high.
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = (text ?? "").Split('\n');
			float w = 0f;
			foreach (string line in lines)
			{
				float lw = 0f;
				foreach (char c in line) lw += c >= 0x2E80 ? 1f : 0.5f;
				w = Mathf.Max(w, lw);
			}
			return new Vector2(w, lines.Length);
		}
	}
}
