using UnityEngine;

/// <summary>
/// One event of a wave or story, such as a zombie generator. activeSZEvent starts it; the subclass
/// marks it done, which ends it, and then calls OnEventDone.
/// </summary>
public class SZEvent : MonoBehaviour {
	public int _fkInstanceID;
	public GameObject mission;
	public float endTime;
	public System.Action<SZEvent> OnEventDone;

	private bool done;
	private bool isRunning;

	/// <summary>
	/// Setting it true while the event runs ends the event.
	/// </summary>
	public bool isDone {
		get { return done; }
		set {
			done = value;
			if (done && isRunning) {
				isRunning = false;
				OnEventEnd();
			}
		}
	}

	public void activeSZEvent() {
		_fkInstanceID = GetInstanceID();
		isRunning = true;
		OnEventStart();
	}

	protected virtual void OnEventStart() {
		Debug.Log("SZEvent start:" + _fkInstanceID + " " + gameObject.name);
	}

	protected virtual void OnEventEnd() {
		Debug.Log("SZEvent end:" + _fkInstanceID + " " + gameObject.name);
	}

	/// <summary>
	/// Marks the event in the scene view: green once done, yellow before.
	/// </summary>
	protected void OnDrawGizmos() {
		Debug.DrawLine(transform.position, transform.position + Vector3.up, done ? Color.green : Color.yellow);
	}
}
