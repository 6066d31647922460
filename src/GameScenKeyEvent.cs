using UnityEngine;

public class GameScenKeyEvent : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Once per press: GetKeyUp is true only on the frame Escape is released.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			LevelController.GetInstance().backLastLevel();
		}
	}
}
