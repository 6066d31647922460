// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: parts of a GameObject; scripts with messages and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, onEnabled;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		/// <summary>
		/// Here the tag string is only compared. Unity's CompareTag throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public bool CompareTag(string tag) { return go.tag == tag; }
		internal virtual bool isEnabled { get { return true; } }

		// Engine hooks for engine components (physics, animation, audio ...): every frame / fixed step while enabled and active.
		internal virtual void EngineUpdate() { }
		internal virtual void EngineFixedUpdate() { }
		// Called on a copy made by Instantiate after its fields were copied from the original (to un-share inner state).
		internal virtual void EngineCloned() { }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set { if (enabledField == value) return; enabledField = value; if (go != null) EngineHost.RefreshComponent(this); }
		}
		internal override bool isEnabled { get { return enabledField; } }
	}

	/// <summary>
	/// This stub gives only StartCoroutine and StopAllCoroutines. Unity's MonoBehaviour also has
	/// StopCoroutine, Invoke, InvokeRepeating and CancelInvoke.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator e = EngineHost.CallMethod(this, methodName, null, false) as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return EngineHost.StartCoroutine(this, e, methodName);
		}
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }
	}
}
