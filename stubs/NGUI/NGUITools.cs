// Stand-in for the NGUI interface kit: NGUITools plays interface sounds and finds an interface's root.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	// Plays the clip once through an audio source on the main (or interface) camera.
	public static AudioSource PlaySound(AudioClip clip)
	{
		if (clip == null || soundVolume < 0.01f) return null;
		Camera cam = Camera.main != null ? Camera.main : UICamera.mainCamera;
		if (cam == null) return null;
		AudioSource source = cam.GetComponent<AudioSource>();
		if (source == null) source = cam.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, soundVolume);
		return source;
	}

	// The nearest object up the hierarchy (this one included) carrying a UIRoot, else the topmost.
	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.GetComponent<UIRoot>() == null && t.parent != null) t = t.parent;
		return t.gameObject;
	}
}
