// Stand-in for the NGUI interface kit: UITweener, the base of the tweens, moves a factor from 0 to 1 over its duration.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float factor, lastRealTime;
	bool started;

	// Gets or adds the tween on the object and starts it afresh.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.started = false;
		comp.factor = 0f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}

	// Real time: the interface moves on while the game is paused.
	void Update()
	{
		float delta = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
		if (!started) { started = true; delta = 0f; }
		factor = duration > 0f ? Mathf.Clamp01(factor + delta / duration) : 1f;
		Sample(factor, factor >= 1f);
		if (factor >= 1f) enabled = false;
	}

	public void Sample(float f, bool isFinished) { OnUpdate(Mathf.Clamp01(f), isFinished); }

	protected abstract void OnUpdate(float factor, bool isFinished);
}
