using UnityEngine;

/// <summary>
/// Sizes the stat bars of the weapon screens, whose art repeats in cells CELL_WIDTH wide.
/// </summary>
public class WeaponUIProgress {
	private const int CELL_WIDTH = 8;

	/// <summary>
	/// The width cut to whole cells plus half a cell: 79.5 gives 76.
	/// </summary>
	public static Vector3 AdjustScaleByCellWidth(Vector3 scale){
		int num = (int)(scale.x / CELL_WIDTH);
		return new Vector3(CELL_WIDTH * num + CELL_WIDTH / 2, scale.y, scale.z);
	}

	/// <summary>
	/// The bar's scale with its width at rate of maxRate of its background's: half of 140 gives 68.
	/// </summary>
	public static Vector3 GetScaleByRate(UISprite bg, double rate, double maxRate, UISprite progress){
		float width = maxRate > 0 ? bg.transform.localScale.x * (float)(rate / maxRate) : 0;
		Vector3 scale = progress.transform.localScale;
		return AdjustScaleByCellWidth(new Vector3(width, scale.y, scale.z));
	}
}
