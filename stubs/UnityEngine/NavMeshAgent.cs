// Stand-in for UnityEngine.NavMeshAgent and NavMeshObstacle: a flat navigation mesh, the agent walks straight to its destination.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f;
		Vector3 dest;
		bool moving, pending;
		// A new path is worked out by the next engine update; until then the old one (if any) is kept.
		public bool hasPath { get { return moving; } }
		public bool pathPending { get { return pending; } }
		public bool SetDestination(Vector3 target) { dest = target; pending = true; return true; }
		public void ActivateCurrentOffMeshLink(bool activated) { } // a flat mesh has no off-mesh links

		// Each frame: walk on the ground plane toward the destination at speed and turn toward it; the path ends there.
		internal override void EngineUpdate()
		{
			if (pending) { pending = false; moving = true; }
			if (!moving) return;
			Vector3 to = dest - transform.position; to.y = 0f;
			float d = to.magnitude, step = speed * Time.deltaTime;
			if (d <= 0.01f) { moving = false; return; }
			transform.position += to / d * Mathf.Min(step, d);
			if (angularSpeed > 0f) transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(to), angularSpeed * Time.deltaTime);
			if (d <= step) moving = false;
		}
	}

	// Agents here walk straight, so an obstacle only marks its object (enabled on or off).
	public class NavMeshObstacle : Behaviour { }
}
