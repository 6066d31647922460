// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase: the host sets the input of the current frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, Mouse0 = 323 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		// Held now / went down this frame / went up this frame; the host fills these before each frame.
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static readonly List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		// Host helpers: press (held from now, down this frame) and release (up this frame).
		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		public static void TouchAt(float x, float y)
		{
			Vector2 p = new Vector2(x, y);
			if (touchList.Count == 0) { touchList.Add(new Touch { fingerId = 0, position = p, phase = TouchPhase.Began }); return; }
			Touch t = touchList[0]; t.deltaPosition = p - t.position; t.position = p; t.phase = TouchPhase.Moved; touchList[0] = t;
		}
		public static void Untouch() { for (int i = 0; i < touchList.Count; i++) { Touch t = touchList[i]; t.phase = TouchPhase.Ended; touchList[i] = t; } }
		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			for (int i = touchList.Count - 1; i >= 0; i--)
			{
				Touch t = touchList[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touchList.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touchList[i] = t;
			}
		}
	}
}
