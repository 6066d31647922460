/*
 * Turns the camera from one screen touch. Touches over the ignore camera's layer are dropped, and
 * the leftmost remaining touch is followed. While that touch is held, the camera keeps turning at
 * a rate proportional to the finger's distance from where the touch began. Yaw and pitch
 * accumulate, are clamped, and are applied around the rotation captured in Start.
 */
using UnityEngine;
using System.Collections;

public class EndlessSniperCameraController : MonoBehaviour {
	private class FPSTouch {
		public Touch touch;
		public Vector2 position;
		public Vector2 startPosition;
	}
	private FPSTouch currentFPSTouch;
	
	public float mobileTouchFixRate = 0.1f;

	public Camera ignoreCamera;
	
	
	private Quaternion originalRotation;
	
	public float minimumX = -60F;
	public float maximumX = 60F;
	
	private float maximumY = 75F;
	private float minimumY = -75F;
	
	private float rotationX = 0F;
	private float rotationY = 0F;
	
	private Vector3 startPos = Vector3.zero;

	public float fvRate;
	
	/// <summary>
	/// Wraps the angle into -180..180 before clamping. For example, 350 becomes -10 and -190
	/// becomes 170.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max) {
		angle = angle % 360;
		if ((angle >= -360F) && (angle <= 360F)) {
			if (angle < -180F){
				angle += 360F;
			}
			if (angle > 180F){
				angle -= 360F;
			}
		}
		return Mathf.Clamp(angle, min, max);
	}
	
	void Start () {
		originalRotation = transform.rotation;
	}

	
	void Update () {
		// Rotation freezes while the time scale is below 0.01.
		if (Time.timeScale >= 0.01) {
			float dx = 0;
			
			// Touches that hit a collider on the ignore camera's own layer within 1000 units are
			// removed, so they do not steer.
			System.Collections.ArrayList temp = new System.Collections.ArrayList(Input.touches);
			if (ignoreCamera != null) {
				foreach (Touch aTouch in Input.touches) {
					RaycastHit hit;
					if (Physics.Raycast (ignoreCamera.ScreenPointToRay (aTouch.position), out hit, 1000, 1 << ignoreCamera.gameObject.layer)) {
						temp.Remove (aTouch);
					}
				}
			}
			if (temp.Count > 0) {
				Touch touch = (Touch)temp [0];
				foreach (Touch aTouch in temp) {
					if (touch.position.x > aTouch.position.x) {
						touch = aTouch;
					}
				}
				//FPS控制的手势
				if (currentFPSTouch == null || currentFPSTouch.touch.fingerId != touch.fingerId) {
					//如果原来不存在这种id的手势，或者这样的手势消失了
					currentFPSTouch = new FPSTouch ();
					currentFPSTouch.touch = touch;
					currentFPSTouch.startPosition = touch.position;
					currentFPSTouch.position = touch.position;			
				}
				currentFPSTouch.position = touch.position;
				if (dx != 0)
					Debug.Log ("dx:" + touch.deltaPosition.x + " " + dx);
				
			} else {
				currentFPSTouch = null;
			}

			if (currentFPSTouch != null) {
				Vector2 deltaPositionRelativeToStartPosition = currentFPSTouch.position - currentFPSTouch.startPosition;
				
				// Speed scales with (2 - fvRate)² (4 - fvRate). fvRate 0 gives 16 and 1 gives 3,
				// so a higher fvRate turns more slowly.
				rotationX += deltaPositionRelativeToStartPosition.x * Time.timeScale * Time.deltaTime * 0.3f * mobileTouchFixRate * (2- fvRate)*(2- fvRate)*(4- fvRate);
				rotationY += deltaPositionRelativeToStartPosition.y * Time.timeScale * Time.deltaTime * 0.3f * mobileTouchFixRate * (2- fvRate)*(2- fvRate)*(4- fvRate);
				rotationX = ClampAngle (rotationX, minimumX, maximumX);
				rotationY = ClampAngle (rotationY, minimumY, maximumY);
				
				Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
				Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);
				
				// Yaw about world up goes before the original rotation; pitch goes after it, about
				// the local axis.
				transform.rotation = xQuaternion * originalRotation * yQuaternion;
			}
		}
	}
}
