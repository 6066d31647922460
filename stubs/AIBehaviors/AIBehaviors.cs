// Stand-in for the AI Behaviors kit: AIBehaviors, an AI's state machine, keeps its health and takes hurt.
using UnityEngine;

public class AIBehaviors : MonoBehaviour
{
	public float health = 100f;

	public void BeHurt(float damage)
	{
		health -= damage;
		Debug.Log(name + " hurt by " + damage + ", health " + health);
	}
}
