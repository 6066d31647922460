// Stand-in for the NGUI interface kit: TweenAlpha fades the first widget of its object (or of its children).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIWidget widget;

	float alpha
	{
		get { if (widget == null) widget = GetComponentInChildren<UIWidget>(); return widget != null ? widget.alpha : 0f; }
		set { if (widget == null) widget = GetComponentInChildren<UIWidget>(); if (widget != null) widget.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}
