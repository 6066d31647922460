// Stand-in for UnityEngine.Camera: perspective (or orthographic) projection between the world and the Screen.
using System;
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
		public bool orthographic;
		// The first enabled camera tagged "MainCamera".
		public static Camera main { get { foreach (Object o in FindObjectsOfType(typeof(Camera))) { Camera c = (Camera)o; if (c.enabled && c.CompareTag("MainCamera")) return c; } return null; } }
		public static Camera mainCamera { get { return main; } }
		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Screen pixels -> a point in camera space at depth z.
		Vector3 ScreenToLocal(Vector3 s, float z)
		{
			float nx = 2f * s.x / Screen.width - 1f, ny = 2f * s.y / Screen.height - 1f;
			return orthographic ? new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z) : new Vector3(nx * TanHalf * aspect * z, ny * TanHalf * z, z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 p = transform.position + transform.rotation * ScreenToLocal(s, nearClipPlane);
			return new Ray(p, orthographic ? transform.forward : p - transform.position);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return transform.position + transform.rotation * ScreenToLocal(s, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float sx = orthographic ? orthographicSize * aspect : TanHalf * aspect * l.z, sy = orthographic ? orthographicSize : TanHalf * l.z;
			return new Vector3((l.x / sx + 1f) * 0.5f * Screen.width, (l.y / sy + 1f) * 0.5f * Screen.height, l.z);
		}
	}
}
