using UnityEngine;

/// <summary>
/// One resource row of the score screen; its label counts up with a WordCountAnimation.
/// </summary>
public class ScoreSlotItem : MonoBehaviour {
	public UILabel label;
}
