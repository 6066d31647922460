// Stand-in for the FPS controller kit: FPSRigidBodyWalker, the player's walker, holds its sprint state.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
	public bool canRun = false;
	public float sprintStopTime = 0f;
}
