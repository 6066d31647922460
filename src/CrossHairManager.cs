using UnityEngine;

/// <summary>
/// The cross hair in the middle of the screen; FPSPlayer hides it while zoomed or reloading.
/// </summary>
public class CrossHairManager : MonoBehaviour {
}
