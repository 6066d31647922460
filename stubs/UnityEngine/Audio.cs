// Stand-in for UnityEngine.AudioClip and AudioSource: a source plays for its clip's length (in real time, scaled by pitch).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		float endsAt = -1f, oneShotEndsAt = -1f;
		static float Now { get { return Time.realtimeSinceStartup; } }
		float Duration(AudioClip c) { return c.length / Mathf.Max(0.01f, Mathf.Abs(pitch)); }

		public bool isPlaying { get { return enabled && gameObject.activeInHierarchy && (Now < endsAt || Now < oneShotEndsAt); } }
		public void Play() { endsAt = clip == null ? -1f : Now + Duration(clip); }
		public void Stop() { endsAt = oneShotEndsAt = -1f; }
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { if (c != null) oneShotEndsAt = Mathf.Max(oneShotEndsAt, Now + Duration(c)); }

		// A temporary "One shot audio" object at the position, destroyed once the clip is over.
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f)
		{
			if (c == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = c; s.volume = volume; s.Play();
			Object.Destroy(go, c.length * Mathf.Max(0.01f, Time.timeScale));
		}
	}
}
