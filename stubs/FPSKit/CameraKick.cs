// Stand-in for the FPS controller kit: CameraKick jolts the camera's local rotation on a hit and lets it settle back.
using UnityEngine;

public class CameraKick : MonoBehaviour
{
	public float kickTime = 0.1f;
	public float settleTime = 0.2f;
	public float returnSpeed = 4f;

	Quaternion rest, start, kick, settle;
	float kickStart;
	bool kicking;

	void Awake() { rest = transform.localRotation; }

	// Snaps toward kickRotation, eases to settleRotation, then returns to rest.
	public void StartPainKick(Quaternion kickRotation, Quaternion settleRotation)
	{
		start = transform.localRotation;
		kick = kickRotation;
		settle = settleRotation;
		kickStart = Time.time;
		kicking = true;
	}

	public void endPainKick() { kicking = false; }

	void Update()
	{
		if (!kicking) return;
		float t = Time.time - kickStart;
		if (t < kickTime) transform.localRotation = Quaternion.Slerp(start, kick, t / kickTime);
		else if (t < kickTime + settleTime) transform.localRotation = Quaternion.Slerp(kick, settle, (t - kickTime) / settleTime);
		else
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, rest, Time.deltaTime * returnSpeed);
			if (Quaternion.Angle(transform.localRotation, rest) < 0.1f) { transform.localRotation = rest; kicking = false; }
		}
	}
}
