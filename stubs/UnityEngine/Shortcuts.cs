// Stand-in for Unity 4's component shortcut properties (audio, rigidbody, renderer) on Component and GameObject.
namespace UnityEngine
{
	public partial class Component
	{
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public sealed partial class GameObject
	{
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}
}
