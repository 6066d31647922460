// Stand-in for the NGUI interface kit: UIRoot scales the interface so the screen is manualHeight units high.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	void Awake() { Scale(); }
	void Update() { Scale(); }

	// manualHeight units span the two world units a unit-size orthographic camera sees.
	void Scale()
	{
		if (manualHeight > 0) { float s = 2f / manualHeight; transform.localScale = new Vector3(s, s, s); }
	}

	// The screen width in root units.
	public float GetFixedWidth() { return (float)manualHeight * Screen.width / Screen.height; }

	// World position to root units, (0,0) at the screen centre.
	public Vector3 GetFixedPosition(Vector3 position) { return transform.InverseTransformPoint(position); }

	// Root units back to a world position.
	public Vector3 GetOriginalPosition(Vector3 position) { return transform.TransformPoint(position); }
}
