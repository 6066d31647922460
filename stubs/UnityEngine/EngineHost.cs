// Stand-in for the Unity player's scene and frame loop: lifecycle messages, SendMessage, coroutines, Instantiate, Destroy, level switch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static float fixedAccum;
		internal static int prefabDepth;
		internal static bool inFrame, loading;
		static bool switching;

		// Called once per frame with the OnGUI pass about to run (GUI clears what it drew last frame).
		public static event Action BeforeGUI;

		// A template GameObject outside the live scene (for Instantiate and Resources.Register): it gets no messages.
		// GameObjects created inside build, and children parented to it, are templates too.
		public static GameObject Prefab(string name, Action<GameObject> build = null)
		{
			prefabDepth++;
			try { GameObject g = new GameObject(name); if (build != null) build(g); return g; }
			finally { prefabDepth--; }
		}

		internal static List<GameObject> Live() { return scene.FindAll(g => !g.destroyed && g.activeInHierarchy); }

		// Empties the scene (all objects, DontDestroyOnLoad ones too), coroutines and clocks: a fresh start.
		public static void Reset()
		{
			foreach (GameObject g in scene.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			scene.Clear(); coroutines.Clear(); toDestroy.Clear();
			Application.pendingLevel = null; Application.loadedLevelName = "";
			Time.time = Time.deltaTime = Time.smoothDeltaTime = Time.realtimeSinceStartup = 0; Time.frameCount = 0; Time.timeScale = 1; fixedAccum = 0;
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.touchList.Clear();
		}

		// One frame of dt seconds (unscaled): Start, FixedUpdate steps, Update, coroutines, LateUpdate, OnGUI, destroys, level switch.
		public static void Step(float dt)
		{
			inFrame = true;
			try
			{
				Time.frameCount++;
				// Real time here is only the sum of the dt values passed to Step, so it stands
				// still between calls. Unity's realtimeSinceStartup follows the device clock.
				Time.realtimeSinceStartup += dt;
				float d = Math.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
				Time.deltaTime = d; Time.time += d;
				Time.smoothDeltaTime = Time.frameCount == 1 ? d : Time.smoothDeltaTime * 0.8f + d * 0.2f;
				RunStarts();
				fixedAccum += d;
				float fdt = Time.fixedDeltaTime;
				while (fdt > 0 && fixedAccum >= fdt - 1e-6f)
				{
					fixedAccum -= fdt;
					Time.deltaTime = fdt;
					ForEachLive(c => { if (c.started) Call(c, "FixedUpdate"); if (c.isEnabled && c.go.activeInHierarchy) c.EngineFixedUpdate(); });
					Physics.FixedStep();
					Time.deltaTime = d;
				}
				ForEachLive(c =>
				{
					if (c is MonoBehaviour) { if (!c.started) { c.started = true; Call(c, "Start"); } if (c.isEnabled && c.go.activeInHierarchy) Call(c, "Update"); }
					if (c.isEnabled && c.go.activeInHierarchy && !c.destroyed) c.EngineUpdate();
				});
				RunCoroutines();
				ForEachLive(c => { if (c.started) Call(c, "LateUpdate"); });
				if (BeforeGUI != null) BeforeGUI();
				// OnGUI gets one call per frame here, with no event phases. Unity calls OnGUI
				// several times per frame, once for each GUI event such as layout, repaint and
				// input.
				ForEachLive(c => { if (c.started) Call(c, "OnGUI"); });
				foreach (KeyValuePair<Object, float> e in toDestroy.ToArray())
					if (e.Value <= Time.time) { toDestroy.Remove(e); DestroyNow(e.Key); }
				Input.EndFrame();
			}
			finally { inFrame = false; }
			if (Application.pendingLevel != null) SwitchLevel();
		}

		// Runs frames of step seconds until seconds have passed.
		public static void Run(float seconds, float step)
		{
			for (float t = 0; t < seconds - 1e-4f; t += step) Step(step);
		}

		internal static void SwitchLevel()
		{
			if (switching) return;
			switching = true;
			try { while (Application.pendingLevel != null) BuildLevel(); }
			finally { switching = false; }
		}

		static void BuildLevel()
		{
			string name = Application.pendingLevel;
			Application.pendingLevel = null;
			foreach (GameObject g in scene.ToArray()) if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
			Application.loadedLevelName = name;
			// As a saved scene: every object and field is made first, then Awake/OnEnable run.
			loading = true;
			try { Application.levels[name](); }
			finally { loading = false; }
			foreach (GameObject g in scene.ToArray()) if (!g.destroyed && g.transform.parent == null) Refresh(g);
		}

		// Calls action on each enabled component of every live active object; skips what dies or sleeps meanwhile.
		static void ForEachLive(Action<Component> action)
		{
			foreach (GameObject g in Live())
				foreach (Component c in g.components.ToArray())
				{
					if (c.destroyed || g.destroyed || !g.inScene || !g.activeInHierarchy || !c.awoken) continue;
					if (!c.isEnabled) continue;
					action(c);
				}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				ForEachLive(c => { if (c is MonoBehaviour && !c.started) { c.started = true; any = true; Call(c, "Start"); } });
			}
		}

		internal static void AddToScene(GameObject g) { g.inScene = true; scene.Add(g); }
		internal static void SetInScene(GameObject g, bool inScene)
		{
			foreach (Transform t in g.transform.AllInHierarchy())
			{
				GameObject o = t.gameObject;
				if (o.inScene == inScene) continue;
				o.inScene = inScene;
				if (inScene) scene.Add(o); else scene.Remove(o);
			}
		}

		// Brings the lifecycle of g and its children in line with their active state: Awake/OnEnable or OnDisable.
		internal static void Refresh(GameObject g)
		{
			foreach (Transform t in g.transform.AllInHierarchy())
			{
				foreach (Component c in t.gameObject.components.ToArray()) RefreshComponent(c);
				if (!t.gameObject.inScene || !t.gameObject.activeInHierarchy) coroutines.ForEach(co => { if (co.owner.go == t.gameObject) co.done = true; });
			}
		}

		internal static void RefreshComponent(Component c)
		{
			if (c.destroyed || c is Transform || loading) return;
			GameObject g = c.go;
			bool live = g.inScene && !g.destroyed && g.activeInHierarchy;
			if (live && !c.awoken) { c.awoken = true; Call(c, "Awake"); live = g.inScene && !c.destroyed && g.activeInHierarchy; }
			if (live && c.isEnabled && !c.onEnabled) { c.onEnabled = true; Call(c, "OnEnable"); }
			else if ((!live || !c.isEnabled) && c.onEnabled) { c.onEnabled = false; Call(c, "OnDisable"); }
		}

		// Methods named name of type t and its bases (public or not), most derived first.
		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.FullName + "::" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) l.Add(m);
			return methods[key] = l.ToArray();
		}

		// Calls the method name on c (one parameter gets value, converted if a number); found tells whether it exists.
		internal static object CallMethod(Component c, string name, object value, bool hasValue) { bool found; return TryCall(c, name, value, hasValue, out found); }
		static object TryCall(Component c, string name, object value, bool hasValue, out bool found)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			found = ms.Length > 0;
			if (!found) return null;
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			try
			{
				if (ps.Length == 1) args[0] = Convert(value, ps[0].ParameterType);
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException, c, name); }
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { LogException(e, c, name); }
			return null;
		}

		static object Convert(object value, Type to)
		{
			if (value == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
			if (to.IsInstanceOfType(value)) return value;
			if (to.IsEnum) return Enum.ToObject(to, System.Convert.ChangeType(value, Enum.GetUnderlyingType(to)));
			if (value is IConvertible && (to.IsPrimitive || to == typeof(string) || to == typeof(decimal)))
				return System.Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture);
			return value;
		}

		internal static void LogException(Exception e, Component c, string where)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + c.GetType().Name + "." + where + " on " + (c.go != null ? c.go.name : "?") + ")\n" + e.StackTrace);
		}

		// A lifecycle message: a coroutine when it returns IEnumerator (IEnumerator Start()).
		static void Call(Component c, string name)
		{
			if (!(c is MonoBehaviour)) return;
			IEnumerator e = CallMethod(c, name, null, false) as IEnumerator;
			if (e != null) StartCoroutine((MonoBehaviour)c, e, name);
		}

		// SendMessage to every MonoBehaviour of g; true if one had the method.
		internal static bool Send(GameObject g, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			if (g != null && g.activeInHierarchy)
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					bool found;
					IEnumerator e = TryCall(c, name, value, hasValue, out found) as IEnumerator;
					any |= found;
					if (e != null) StartCoroutine((MonoBehaviour)c, e, name);
				}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + (g != null ? g.name : "null") + ")");
			return any;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.go.inScene || !owner.go.activeInHierarchy || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.go.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = (IEnumerator)co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e, co.owner, co.methodName ?? "coroutine"); co.done = true; return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
				object cur = top.Current;
				if (cur is IEnumerator) { co.stack.Push(cur); continue; }
				co.waitFor = cur;
				co.lastFrame = Time.frameCount;
				if (cur is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)cur).seconds;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				GameObject g = co.owner.go;
				if (co.owner.destroyed || g.destroyed || !g.inScene || !g.activeInHierarchy) { co.done = true; continue; }
				if (co.lastFrame == Time.frameCount) continue;
				// Only WaitForSeconds and an unfinished Coroutine are waited on. Null and any
				// other yielded object resume in the next frame's pass after Update. That includes
				// WaitForFixedUpdate and WaitForEndOfFrame, which Unity resumes after the fixed
				// step and at the end of the frame.
				object w = co.waitFor;
				if (w is WaitForSeconds && Time.time < co.resumeAt - 1e-5f) continue;
				if (w is Coroutine && !((Coroutine)w).done) continue;
				Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void Destroy(Object o, float delay)
		{
			if ((object)o == null || o.destroyed) return;
			toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			Component c = o as Component;
			GameObject g = c is Transform ? c.go : o as GameObject;
			if (g != null)
			{
				foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component k in g.components.ToArray()) if (!(k is Transform)) DestroyNow(k);
				g.destroyed = g.transform.destroyed = true;
				if (g.transform.parentField != null) g.transform.parentField.children.Remove(g.transform);
				scene.Remove(g);
			}
			else if (c != null)
			{
				if (c.onEnabled) { c.onEnabled = false; Call(c, "OnDisable"); }
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static void KeepOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).go : null);
			if (g != null) g.transform.root.gameObject.keepOnLoad = true;
		}

		internal static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject g in Live())
			{
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && (!path.StartsWith("/") || t == null)) return g;
			}
			return null;
		}

		internal static Object[] FindObjects(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject g in Live())
			{
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
			}
			return l.ToArray();
		}

		// Deep copy of original's whole hierarchy; references into the copied hierarchy are pointed at the copy.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, original.GetType(), typeof(Object), map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CloneTree(src, map);
			foreach (KeyValuePair<object, object> e in new List<KeyValuePair<object, object>>(map))
				if (e.Key is Component && !(e.Key is Transform)) CopyFields(e.Key, e.Value, e.Key.GetType(), typeof(Component), map);
			foreach (object v in map.Values) if (v is Component) ((Component)v).EngineCloned();
			root.name = src.name + "(Clone)";
			Transform rt = root.transform;
			rt.localPosition = position ?? src.transform.position;
			rt.localRotation = rotation ?? src.transform.rotation;
			rt.localScale = src.transform.localScale;
			if (prefabDepth == 0) { SetInScene(root, true); Refresh(root); }
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject s, Dictionary<object, object> map)
		{
			GameObject d = new GameObject(s.name, false) { tag = s.tag, layer = s.layer, activeSelfField = s.activeSelfField };
			map[s] = d; map[s.transform] = d.transform;
			d.transform.localPosition = s.transform.localPosition;
			d.transform.localRotation = s.transform.localRotation;
			d.transform.localScale = s.transform.localScale;
			foreach (Component c in s.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = d;
				d.components.Add(n);
				map[c] = n;
			}
			foreach (Transform ct in s.transform.children)
			{
				Transform nt = CloneTree(ct.go, map).transform;
				nt.parentField = d.transform;
				d.transform.children.Add(nt);
			}
			return d;
		}

		/// <summary>
		/// Every instance field is copied except delegates, including private and non-serialized
		/// ones. Unity's Instantiate copies only serialized fields and leaves the rest as the new
		/// object's initializers set them.
		/// </summary>
		static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != stop && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, MapValue(f.GetValue(from), map));
		}

		static object MapValue(object v, Dictionary<object, object> map)
		{
			object m;
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(MapValue(x, map));
				return n;
			}
			// Other reference values are shared by the original and the copy, such as dictionaries
			// or instances of serializable classes. Unity's serialization-based copy gives the
			// clone its own instance for each serialized class field.
			return v;
		}
	}
}
