// Stand-in for UnityEngine.Renderer, Material, Shader, Texture, Texture2D, Projector: what a renderer shows, as data.
using System.Collections.Generic;
namespace UnityEngine
{
	public class Renderer : Component
	{
		bool on = true, own;
		Material mat;
		public bool enabled { get { return on; } set { on = value; } }
		internal override bool isEnabled { get { return on; } }
		// Like Unity, the first read makes this renderer its own copy of the shared material.
		public Material material
		{
			get { if (!own) { mat = mat != null ? new Material(mat) : new Material(Shader.Find("Diffuse")); own = true; } return mat; }
			set { mat = value; own = true; }
		}
		internal override void EngineCloned() { own = false; }
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
		public void SetTexture(string prop, Texture t) { props[prop] = t; }
		public void SetFloat(string prop, float v) { props[prop] = v; }
		public void SetColor(string prop, Color c) { props[prop] = c; }
		public Color GetColor(string prop) { object v; return props.TryGetValue(prop, out v) && v is Color ? (Color)v : Color.white; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		Shader(string name) { this.name = name; }
		// There are no shader files here: every name stands for its own shader.
		public static Shader Find(string name) { Shader s; if (!known.TryGetValue(name, out s)) known[name] = s = new Shader(name); return s; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	// Casts a blob shadow; here it only has a place in the hierarchy.
	public class Projector : Behaviour { }
}
