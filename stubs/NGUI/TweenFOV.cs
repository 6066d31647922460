// Stand-in for the NGUI interface kit: TweenFOV changes its camera's field of view.
using UnityEngine;

public class TweenFOV : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float fov
	{
		// This stub reads 0 and ignores writes without a camera; NGUI's TweenFOV requires a Camera
		// component.
		get { Camera c = GetComponent<Camera>(); return c != null ? c.fieldOfView : 0f; }
		set { Camera c = GetComponent<Camera>(); if (c != null) c.fieldOfView = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { fov = Mathf.Lerp(from, to, factor); }

	public static TweenFOV Begin(GameObject go, float duration, float to)
	{
		TweenFOV comp = UITweener.Begin<TweenFOV>(go, duration);
		comp.from = comp.fov;
		comp.to = to;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}
