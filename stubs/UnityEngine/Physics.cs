// Stand-in for UnityEngine.Physics: raycasts against the scene's colliders, gravity, and the fixed-step contact messages.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static float minPenetrationForPenalty = 0.01f;
		static readonly bool[,] ignoredLayers = new bool[32, 32];
		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<int, Vector3> lastPos = new Dictionary<int, Vector3>();

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { ignoredLayers[a, b] = ignoredLayers[b, a] = ignore; }

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hit = new RaycastHit();
			bool found = false; RaycastHit h;
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, distance, out h)) continue;
				if (!found || h.distance < hit.distance) { hit = h; found = true; }
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		}

		// Enabled colliders on active, live objects.
		static List<Collider> Live()
		{
			List<Collider> l = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) { Collider c = (Collider)o; if (c != null && c.enabled && c.gameObject.activeInHierarchy) l.Add(c); }
			return l;
		}
		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		// Once per fixed step (the engine loop calls it): pairs of colliders that begin to overlap get OnTriggerEnter
		// (one is a trigger) or OnCollisionEnter (neither is; one has a non-kinematic Rigidbody).
		// A new pair counts only if one side has a Rigidbody or has moved since the last step.
		internal static void FixedStep()
		{
			List<Collider> cs = Live();
			HashSet<long> now = new HashSet<long>();
			Dictionary<int, Vector3> pos = new Dictionary<int, Vector3>();
			bool[] moved = new bool[cs.Count];
			Vector3[] mid = new Vector3[cs.Count]; float[] reach = new float[cs.Count];
			for (int i = 0; i < cs.Count; i++)
			{
				Vector3 p = cs[i].transform.position, q, h; Quaternion rot; float r; int id = cs[i].GetInstanceID();
				pos[id] = p; moved[i] = !lastPos.TryGetValue(id, out q) || q != p || cs[i].attachedRigidbody != null;
				cs[i].Shape(out mid[i], out rot, out h, out r); reach[i] = r > 0f ? r : h.magnitude;
			}
			List<Action> sends = new List<Action>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					if (!(moved[i] || moved[j]) && !touching.Contains(Key(a, b)) || (mid[i] - mid[j]).magnitude > reach[i] + reach[j]) continue;
					if (a.gameObject == b.gameObject || ignoredLayers[a.gameObject.layer, b.gameObject.layer]) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					if (!a.Overlaps(b)) continue;
					long k = Key(a, b); now.Add(k);
					if (!touching.Contains(k)) sends.Add(() => Contact(a, b, trigger));
				}
			touching = now;
			lastPos.Clear(); foreach (var kv in pos) lastPos[kv.Key] = kv.Value;
			foreach (Action s in sends) if (s != null) s();
		}
		static void Contact(Collider a, Collider b, bool trigger)
		{
			if (a == null || b == null) return;
			Send(a, b, trigger); Send(b, a, trigger);
		}
		static void Send(Collider self, Collider other, bool trigger)
		{
			GameObject go = self.gameObject; Rigidbody rb = self.attachedRigidbody;
			object arg = trigger ? (object)other : new Collision();
			string msg = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
			go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			if (rb != null && rb.gameObject != go && rb.gameObject != null) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	// What OnCollisionEnter receives (its receivers here read nothing from it).
	public class Collision { }

	// What OnControllerColliderHit would receive; there is no CharacterController here to send it.
	public class ControllerColliderHit { }
}
