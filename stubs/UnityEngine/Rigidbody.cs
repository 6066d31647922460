// Stand-in for UnityEngine.Rigidbody and ForceMode: forces and gravity integrated each fixed step.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool useGravity = true, isKinematic, freezeRotation;
		Vector3 force, torque;

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f; break;
				case ForceMode.Acceleration: force += f * mass; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) torque += t; else if (mode == ForceMode.Acceleration) torque += t * mass;
			else angularVelocity += mode == ForceMode.Impulse ? t / mass : t;
		}
		// A force off the centre of mass also turns the body (a unit-radius body's torque).
		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(f, mode);
			AddTorque(Vector3.Cross(position - transform.position, f), mode);
		}

		internal override void EngineFixedUpdate()
		{
			float dt = Time.fixedDeltaTime;
			if (isKinematic) { force = torque = Vector3.zero; return; }
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			transform.position += velocity * dt;
			if (freezeRotation) angularVelocity = Vector3.zero;
			else
			{
				angularVelocity += torque / mass * dt;
				float w = angularVelocity.magnitude;
				if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
			force = torque = Vector3.zero;
		}
	}
}
