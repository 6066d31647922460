// Stand-in for the FPS controller kit: SmoothMouseLook turns its object by mouse drag or touch drag, pitch kept in limits.
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
	public float sensitivityX = 0.2f;
	public float sensitivityY = 0.2f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	public float smoothSpeed = 15f;

	Quaternion original;
	float rotationX, rotationY, smoothX, smoothY;
	Vector3 lastMouse;

	void Start() { original = transform.localRotation; lastMouse = Input.mousePosition; }

	// Screen movement in pixels this frame: the first touch, else the mouse while its button is held.
	Vector2 Drag()
	{
		Vector3 m = Input.mousePosition, d = m - lastMouse;
		lastMouse = m;
		if (Input.touchCount > 0) return Input.GetTouch(0).deltaPosition;
		return Input.GetMouseButton(0) ? new Vector2(d.x, d.y) : Vector2.zero;
	}

	void Update()
	{
		Vector2 d = Drag();
		rotationX += d.x * sensitivityX;
		rotationY = Mathf.Clamp(rotationY + d.y * sensitivityY, minimumY, maximumY);
		float k = Mathf.Clamp01(Time.deltaTime * smoothSpeed);
		smoothX = Mathf.Lerp(smoothX, rotationX, k);
		smoothY = Mathf.Lerp(smoothY, rotationY, k);
		transform.localRotation = original * Quaternion.AngleAxis(smoothX, Vector3.up) * Quaternion.AngleAxis(-smoothY, Vector3.right);
	}
}
