// Stand-in for UnityEngine.ParticleEmitter (legacy particles): Emit() spawns a burst whose particles live for their energy.
using System.Collections.Generic;
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public float minEmission = 50f, maxEmission = 50f, minEnergy = 3f, maxEnergy = 3f;
		List<float> life = new List<float>();
		public void Emit() { Emit(Mathf.RoundToInt(Random.Range(minEmission, maxEmission))); }
		public void Emit(int count) { for (int i = 0; i < count; i++) life.Add(Random.Range(minEnergy, maxEnergy)); }
		// Particles age each frame.
		internal override void EngineUpdate()
		{
			for (int i = life.Count - 1; i >= 0; i--) if ((life[i] -= Time.deltaTime) <= 0f) life.RemoveAt(i);
		}
		internal override void EngineCloned() { life = new List<float>(); }
	}
}
