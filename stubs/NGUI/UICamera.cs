// Stand-in for the NGUI interface kit: UICamera turns touches and mouse clicks on its camera into OnPress/OnClick messages.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	GameObject pressed;

	// The camera of the first interface camera in the scene.
	public static Camera mainCamera
	{
		get { list.RemoveAll(c => c == null); return list.Count > 0 ? list[0].cachedCamera : null; }
	}

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	void Awake() { list.Add(this); }
	void OnDestroy() { list.Remove(this); }

	// Sends a message to an object if it still exists; no receiver is needed.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// The object of this camera's layer under a screen point, or null.
	GameObject Under(Vector2 pos)
	{
		Camera cam = cachedCamera;
		RaycastHit hit;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(pos), out hit, Mathf.Infinity, 1 << gameObject.layer)) return hit.collider.gameObject;
		return null;
	}

	void Press(Vector2 pos) { pressed = Under(pos); Notify(pressed, "OnPress", true); }

	// A release over the pressed object is a click.
	void Release(Vector2 pos)
	{
		GameObject go = pressed;
		pressed = null;
		Notify(go, "OnPress", false);
		if (go != null && Under(pos) == go) Notify(go, "OnClick", null);
	}

	void Update()
	{
		if (useTouch && Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Began) Press(t.position);
			else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) Release(t.position);
		}
		else if (useMouse)
		{
			Vector3 m = Input.mousePosition;
			if (Input.GetMouseButtonDown(0)) Press(m);
			else if (Input.GetMouseButtonUp(0)) Release(m);
		}
	}
}
