using UnityEngine;

public class EndlessSniperCameraRollUp : MonoBehaviour {
	public float maxAngle = 30;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Does nothing; maxAngle is not read.
	/// </summary>
	public void rollUp () {
	}
}
