// Stand-in for the iTween animation kit: a component on the target that moves, turns or fades its audio over "time".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuint, easeOutExpo }

	string kind;
	Hashtable args;
	float time = 1f, elapsed;
	bool isLocal, begun;
	EaseType easeType = EaseType.easeOutExpo;
	Vector3 fromV, toV;
	AudioSource source;

	// Name/value pairs to a table.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void AudioTo(GameObject target, float volume, float pitch, float time) { Launch(target, "audio", Hash("volume", volume, "pitch", pitch, "time", time)); }

	// A new tween of a kind replaces the one of that kind already running on the target.
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>()) if (old.kind == kind) Destroy(old);
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// Only time, islocal and easetype are read here, and the target values later in Begin.
		// Real iTween also acts on keys such as delay, looptype and oncomplete, which this stub
		// ignores.
		if (t.Arg("time") != null) t.time = System.Convert.ToSingle(t.Arg("time"));
		if (t.Arg("islocal") != null) t.isLocal = (bool)t.Arg("islocal");
		object ease = t.Arg("easetype");
		if (ease is EaseType) t.easeType = (EaseType)ease;
		else if (ease != null) t.easeType = (EaseType)System.Enum.Parse(typeof(EaseType), ease.ToString(), true);
	}

	// Argument names are compared without case.
	object Arg(string name)
	{
		foreach (DictionaryEntry e in args) if (string.Equals(e.Key.ToString(), name, System.StringComparison.OrdinalIgnoreCase)) return e.Value;
		return null;
	}

	// Starting values are read on the first frame.
	void Begin()
	{
		begun = true;
		if (kind == "move") { fromV = isLocal ? transform.localPosition : transform.position; toV = (Vector3)Arg("position"); }
		else if (kind == "rotate") { fromV = isLocal ? transform.localEulerAngles : transform.eulerAngles; toV = (Vector3)Arg("rotation"); }
		else if ((source = GetComponent<AudioSource>()) != null)
		{
			fromV = new Vector3(source.volume, source.pitch, 0f);
			toV = new Vector3(System.Convert.ToSingle(Arg("volume")), System.Convert.ToSingle(Arg("pitch")), 0f);
		}
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
		}
	}

	void Apply(float e)
	{
		if (kind == "move")
		{
			Vector3 p = fromV + (toV - fromV) * e;
			if (isLocal) transform.localPosition = p; else transform.position = p;
		}
		else if (kind == "rotate")
		{
			// Each angle turns the short way round.
			Vector3 r = new Vector3(fromV.x + Mathf.DeltaAngle(fromV.x, toV.x) * e, fromV.y + Mathf.DeltaAngle(fromV.y, toV.y) * e, fromV.z + Mathf.DeltaAngle(fromV.z, toV.z) * e);
			if (isLocal) transform.localRotation = Quaternion.Euler(r); else transform.rotation = Quaternion.Euler(r);
		}
		else if (source != null) { source.volume = fromV.x + (toV.x - fromV.x) * e; source.pitch = fromV.y + (toV.y - fromV.y) * e; }
	}

	void Update()
	{
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(Ease(t));
		if (t >= 1f) Destroy(this);
	}
}
