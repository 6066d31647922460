// Stand-in for the AI Behaviors kit: ExampleProjectile flies straight forward each frame and carries its damage.
using UnityEngine;

public class ExampleProjectile : MonoBehaviour
{
	public float damage = 10f;
	public float speed = 20f;

	void Start() { Debug.Log(name + " launched at " + transform.position + ", damage " + damage); }
	void Update() { transform.position += transform.forward * speed * Time.deltaTime; }
}
