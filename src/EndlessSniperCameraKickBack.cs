/*
 * Each frame eases this transform's local rotation and position back to zero and the main camera's
 * field of view toward fov, so any offset decays smoothly.
 */
using UnityEngine;

public class EndlessSniperCameraKickBack : MonoBehaviour {

	public float returnSpeed = 4.0f;
	public float returnPositionSpeed = 2.0f;
	public float returnFovSpeed = 0.5f;
	public float fov;

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
		transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.identity, Time.smoothDeltaTime * returnSpeed);
		transform.localPosition = Vector3.Slerp (transform.localPosition, Vector3.zero, Time.smoothDeltaTime * returnPositionSpeed);
		Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, fov, Time.smoothDeltaTime * returnPositionSpeed);
	}
	

}
