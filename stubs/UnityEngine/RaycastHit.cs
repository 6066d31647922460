// Stand-in for UnityEngine.RaycastHit: what a ray struck.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}
}
