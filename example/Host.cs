// The host's part of the engine: scene registry, set-up, frame stepping, script commands and the printed screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

// Marks a static scene builder in example/Scenes: [Scene("GamePanel")] static void Build() (or Build(Host host)).
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class SceneAttribute : Attribute
{
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

public class Host
{
	// Seconds per frame.
	public float FrameStep = 1f / 30f;
	// Where show and other output go (standard output by default).
	public TextWriter Out;
	// Scene name -> builder, found from the [Scene] methods of this assembly.
	public readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

	// A fresh engine: empty scene, PlayerPrefs in prefsPath, layer names, every [Scene] builder registered.
	public Host(string prefsPath = "playerprefs.txt", int? seed = null, TextWriter output = null)
	{
		Out = output ?? Console.Out;
		EngineHost.Reset();
		PlayerPrefs.FilePath = prefsPath;
		if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
		SetLayer(8, "Player"); SetLayer(9, "NGUI"); SetLayer(10, "World Collision"); SetLayer(16, "Ground"); SetLayer(21, "Zombie");
		foreach (Type t in typeof(Host).Assembly.GetTypes())
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				foreach (SceneAttribute a in m.GetCustomAttributes<SceneAttribute>())
				{
					MethodInfo mi = m;
					Scenes[a.Name] = () => mi.Invoke(null, mi.GetParameters().Length == 1 ? new object[] { this } : null);
				}
		foreach (KeyValuePair<string, Action> e in Scenes) Application.RegisterLevel(e.Key, e.Value);
	}

	public static void SetLayer(int layer, string name) { LayerMask.layerNames[layer] = name; }

	// Loads a scene at once (as Application.LoadLevel between frames).
	public void Load(string scene)
	{
		if (!Scenes.ContainsKey(scene)) throw new ArgumentException("no builder for scene " + scene);
		Application.LoadLevel(scene);
	}

	public void Frame() { EngineHost.Step(FrameStep); }
	public void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
	public void Run(float seconds) { EngineHost.Run(seconds, FrameStep); }

	// Runs one command line; returns what it printed (show), or "".
	public string Command(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return "";
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		string[] args = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		GameObject go;
		switch (cmd)
		{
			case "load": Load(arg); break;
			case "wait": Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "frames": Frames(int.Parse(arg)); break;
			case "click":
				if ((go = Need(arg)) != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Frame(); break;
			case "press":
			case "release":
				if ((go = Need(arg)) != null) go.SendMessage("OnPress", cmd == "press", SendMessageOptions.DontRequireReceiver);
				Frame(); break;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
				Input.Press(k); Frame(); Input.Release(k); Frame(); break;
			case "touch":
				Input.TouchAt(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture)); Frame(); break;
			case "untouch": Input.Untouch(); Frame(); break;
			case "send":
				if ((go = Need(args[0])) == null) break;
				if (args.Length > 2) go.SendMessage(args[1], string.Join(" ", args, 2, args.Length - 2));
				else go.SendMessage(args[1]);
				Frame(); break;
			case "attack":
				if ((go = Need(args[0])) != null) go.SendMessage("RangedAttack", new AIBehaviors_AttackData { damage = float.Parse(args[1], CultureInfo.InvariantCulture) });
				Frame(); break;
			case "where":
				if ((go = Need(arg)) == null) break;
				Transform tr = go.transform;
				string wh = go.name + ": position " + tr.localPosition + " rotation " + tr.localEulerAngles + " scale " + tr.localScale + "\n";
				Out.Write(wh); Out.Flush(); return wh;
			case "show": string s = Show(); Out.Write(s); Out.Flush(); return s;
			default: Debug.LogError("unknown command: " + line); break;
		}
		return "";
	}

	static GameObject Need(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Debug.LogError("no active object named " + name);
		return go;
	}

	// Runs every line of a script.
	public void RunScript(TextReader reader)
	{
		string line;
		while ((line = reader.ReadLine()) != null) Command(line);
	}

	// The screen: scene name, then each active label's text, sprite's name (marked when fully faded), texture's alpha, slider's value,
	// each playing animation clip, and what OnGUI drew last frame.
	public string Show()
	{
		StringWriter w = new StringWriter();
		w.WriteLine("scene: " + Application.loadedLevelName);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) if (l.enabled) w.WriteLine("label " + l.name + ": " + OneLine(l.text));
		foreach (UISprite s in UnityEngine.Object.FindObjectsOfType(typeof(UISprite))) if (s.enabled) w.WriteLine("sprite " + s.name + ": " + s.spriteName + (s.alpha <= 0 ? " (alpha 0)" : ""));
		foreach (UITexture t in UnityEngine.Object.FindObjectsOfType(typeof(UITexture))) if (t.enabled) w.WriteLine("texture " + t.name + ": alpha " + t.alpha.ToString("0.##", CultureInfo.InvariantCulture));
		foreach (UISlider s in UnityEngine.Object.FindObjectsOfType(typeof(UISlider))) w.WriteLine("slider " + s.name + ": " + s.sliderValue.ToString("0.###", CultureInfo.InvariantCulture));
		foreach (Animation a in UnityEngine.Object.FindObjectsOfType(typeof(Animation))) foreach (AnimationState st in a) if (st.enabled) w.WriteLine("animation " + a.name + ": " + st.name);
		foreach (string s in GUI.drawn) w.WriteLine("gui: " + OneLine(s));
		return w.ToString();
	}

	static string OneLine(string s) { return (s ?? "").Replace("\r", "").Replace("\n", "\\n"); }

	// ---- helpers for scene builders ----

	// A new GameObject under parent (at its origin), with the given components.
	public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) { go.transform.parent = parent.transform; go.transform.localPosition = Vector3.zero; go.transform.localRotation = Quaternion.identity; go.transform.localScale = Vector3.one; go.layer = parent.layer; }
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A new GameObject under parent holding a T; returns the T.
	public static T Add<T>(string name, GameObject parent = null) where T : Component { return Obj(name, parent).AddComponent<T>(); }

	public static UILabel Label(GameObject parent, string name, string text = "") { UILabel l = Add<UILabel>(name, parent); l.text = text; return l; }
	public static UISprite Sprite(GameObject parent, string name, string spriteName = "") { UISprite s = Add<UISprite>(name, parent); s.spriteName = spriteName; return s; }
	public static UISlider Slider(GameObject parent, string name, float value = 1f) { UISlider s = Add<UISlider>(name, parent); s.sliderValue = value; return s; }

	// A clickable widget (with a collider for touches); with a function it sends it to target on click, as a UIButtonMessage.
	public static GameObject Button(GameObject parent, string name, GameObject target = null, string function = null)
	{
		GameObject go = Obj(name, parent, typeof(BoxCollider));
		if (function != null) { UIButtonMessage m = go.AddComponent<UIButtonMessage>(); m.target = target; m.functionName = function; }
		return go;
	}
}
