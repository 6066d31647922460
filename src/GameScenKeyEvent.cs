using UnityEngine;

public class GameScenKeyEvent : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// GetKey is true every frame Escape is held, so backLastLevel may run repeatedly.
		if (Input.GetKey(KeyCode.Escape))
		{
			LevelController.GetInstance().backLastLevel();
		}
	}
}
