// Stand-in for UnityEngine.Rigidbody: forces and gravity integrated each fixed step (a body of unit mass).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, freezeRotation;
		Vector3 force, torque;

		public void AddForce(Vector3 f) { force += f; }
		// A force off the centre of mass also turns the body (a unit-radius body's torque).
		public void AddForceAtPosition(Vector3 f, Vector3 position)
		{
			force += f;
			torque += Vector3.Cross(position - transform.position, f);
		}

		internal override void EngineFixedUpdate()
		{
			float dt = Time.fixedDeltaTime;
			if (isKinematic) { force = torque = Vector3.zero; return; }
			velocity += (force + Physics.gravity) * dt;
			transform.position += velocity * dt;
			if (freezeRotation) angularVelocity = Vector3.zero;
			else
			{
				angularVelocity += torque * dt;
				float w = angularVelocity.magnitude;
				if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
			force = torque = Vector3.zero;
		}
	}
}
