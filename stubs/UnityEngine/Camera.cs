// Stand-in for UnityEngine.Camera: screen points to rays, in perspective (or orthographic) projection.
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
	}
}
