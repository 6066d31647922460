// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip, WrapMode: named clips whose play time advances each frame
// (Once/Default clips stop at their length; Loop and PingPong play on).
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4 }

	// A message sent to the animated object when its clip passes time: the string, else the float, else the int parameter.
	public class AnimationEvent
	{
		public string functionName, stringParameter;
		public float time, floatParameter;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
		public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Default) { this.name = name; this.length = length; this.wrapMode = wrapMode; }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f, time;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip.length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queued = new List<string>();

		// The host adds clips by name and length (Unity: AddClip(AnimationClip, name)).
		public void AddClip(AnimationClip c, string name)
		{
			states.RemoveAll(s => s.name == name);
			states.Add(new AnimationState { name = name, clip = c, wrapMode = c.wrapMode });
		}
		public AnimationClip AddClip(string name, float length, WrapMode mode = WrapMode.Default) { AnimationClip c = new AnimationClip(name, length, mode); AddClip(c, name); return c; }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		// Play starts the state (from the start unless it is already playing) and stops the others.
		public bool Play(string name)
		{
			AnimationState st = this[name];
			if (st == null) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in states) if (s != st) StopState(s);
			if (!st.enabled) st.time = 0f;
			st.enabled = true;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		// Queued clips start once nothing else plays.
		public void PlayQueued(string name) { if (isPlaying) queued.Add(name); else Play(name); }
		static void StopState(AnimationState s) { s.enabled = false; s.time = 0f; }

		// The events passed between from and the state's time; a looping clip passes them each round.
		void Fire(AnimationState s, float from)
		{
			bool loop = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
			foreach (AnimationEvent e in s.clip.events.ToArray())
				for (float t = loop && s.length > 0f ? e.time + Mathf.Floor((from - e.time) / s.length + 1f) * s.length : e.time; t > from && t <= s.time; t += s.length > 0f && loop ? s.length : float.MaxValue)
					gameObject.SendMessage(e.functionName, e.stringParameter ?? (e.floatParameter != 0f ? (object)e.floatParameter : e.intParameter));
		}

		internal override void EngineUpdate()
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				Fire(s, from);
				if ((s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) StopState(s);
			}
			if (queued.Count > 0 && !isPlaying) { string n = queued[0]; queued.RemoveAt(0); Play(n); }
		}
		internal override void EngineCloned()
		{
			List<AnimationState> old = states; states = new List<AnimationState>();
			foreach (AnimationState s in old) states.Add(s.Copy());
			queued = new List<string>(queued);
		}
	}
}
