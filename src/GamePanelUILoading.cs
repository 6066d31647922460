/*
 * Records Time.time at Start in startTime; its per-frame Update is empty.
 */
using UnityEngine;

public class GamePanelUILoading : MonoBehaviour 
{
	public GameObject[] gs;
	public float process;
	public float lastCheckRate;
	public float rate;
	float startTime;
	
	void Start()
	{
		startTime=Time.time;
	}
	
	void Update()
	{
	
	}
	
}
