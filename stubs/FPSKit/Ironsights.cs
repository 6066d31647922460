// Stand-in for the FPS controller kit: Ironsights, the aiming and reload state of the player's view.
using UnityEngine;

public class Ironsights : MonoBehaviour
{
	public bool reloading = false;
}
