// Stand-in for UnityEngine.Collider and its shapes SphereCollider and BoxCollider (world-space tests for Physics).
using System;
namespace UnityEngine
{
	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		// World shape: a sphere (radius > 0) or an oriented box (centre, rotation, half extents).
		internal virtual void Shape(out Vector3 c, out Quaternion rot, out Vector3 half, out float radius) { c = transform.position; rot = Quaternion.identity; half = Vector3.zero; radius = 0f; }
		/// <summary>
		/// Unity's Collider.Raycast is public and takes (ray, out hitInfo, maxDistance); this one
		/// is internal and takes maxDist before hit.
		/// </summary>
		internal bool Raycast(Ray ray, float maxDist, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c, h; Quaternion q; float r, t; Vector3 n;
			Shape(out c, out q, out h, out r);
			if (r > 0f)
			{
				Vector3 oc = ray.origin - c; float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
				if (cc <= 0f || b > 0f) return false;
				float disc = b * b - cc; if (disc < 0f) return false;
				t = -b - (float)Math.Sqrt(disc);
				n = (ray.GetPoint(t) - c).normalized;
			}
			else
			{
				Quaternion iq = Quaternion.Inverse(q);
				Vector3 o = iq * (ray.origin - c), d = iq * ray.direction;
				if (Math.Abs(o.x) <= h.x && Math.Abs(o.y) <= h.y && Math.Abs(o.z) <= h.z) return false;
				float tmin = 0f, tmax = float.MaxValue; int axis = -1; float sign = 0f;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -h[i] || o[i] > h[i]) return false; continue; }
					float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i], s = -1f;
					if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; s = 1f; }
					if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
					if (t2 < tmax) tmax = t2;
					if (tmin > tmax) return false;
				}
				t = tmin; Vector3 ln = Vector3.zero;
				ln[axis] = sign;
				n = (q * ln).normalized;
			}
			if (t > maxDist) return false;
			hit.point = ray.GetPoint(t); hit.distance = t; hit.normal = n; hit.collider = this;
			return true;
		}
		// Closest point of this shape to p (p itself when inside).
		internal Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 c, h; Quaternion q; float r; Shape(out c, out q, out h, out r);
			if (r > 0f) { Vector3 d = p - c; return d.magnitude <= r ? p : c + d.normalized * r; }
			Vector3 l = Quaternion.Inverse(q) * (p - c);
			for (int i = 0; i < 3; i++) l[i] = Mathf.Clamp(l[i], -h[i], h[i]);
			return c + q * l;
		}
		internal bool Overlaps(Collider o)
		{
			Vector3 c1, h1, c2, h2; Quaternion q1, q2; float r1, r2;
			Shape(out c1, out q1, out h1, out r1); o.Shape(out c2, out q2, out h2, out r2);
			if (r1 > 0f) return (o.ClosestPoint(c1) - c1).sqrMagnitude <= r1 * r1;
			if (r2 > 0f) return (ClosestPoint(c2) - c2).sqrMagnitude <= r2 * r2;
			// oriented boxes: separating axis test
			Vector3[] a = { q1 * Vector3.right, q1 * Vector3.up, q1 * Vector3.forward }, b = { q2 * Vector3.right, q2 * Vector3.up, q2 * Vector3.forward };
			Vector3 dc = c2 - c1;
			for (int i = 0; i < 15; i++)
			{
				Vector3 ax = i < 3 ? a[i] : i < 6 ? b[i - 3] : Vector3.Cross(a[(i - 6) / 3], b[(i - 6) % 3]);
				if (ax.sqrMagnitude < 1e-8f) continue;
				float ra = 0f, rb = 0f;
				for (int k = 0; k < 3; k++) { ra += h1[k] * Math.Abs(Vector3.Dot(a[k], ax)); rb += h2[k] * Math.Abs(Vector3.Dot(b[k], ax)); }
				if (Math.Abs(Vector3.Dot(dc, ax)) > ra + rb) return false;
			}
			return true;
		}
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	/// <summary>
	/// The sphere always sits on the transform position. This stub has no center offset, unlike
	/// Unity's SphereCollider, whose center property moves the sphere in local space.
	/// </summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override void Shape(out Vector3 c, out Quaternion rot, out Vector3 half, out float r)
		{
			Vector3 s = Abs(transform.lossyScale);
			c = transform.position; rot = transform.rotation; half = Vector3.zero;
			r = Math.Max(1e-6f, radius * Math.Max(s.x, Math.Max(s.y, s.z)));
		}
	}

	/// <summary>
	/// The box always sits on the transform position. This stub has no center offset, unlike
	/// Unity's BoxCollider, whose center property moves the box in local space.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override void Shape(out Vector3 c, out Quaternion rot, out Vector3 half, out float r)
		{
			c = transform.position; rot = transform.rotation; r = 0f;
			half = Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f;
		}
	}
}
