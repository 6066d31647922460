/*
 * Shows frames per second and milliseconds per frame in the top-left corner, averaged over
 * updateInterval seconds and colored green, yellow or red by rate.
 */
using UnityEngine;

public class FrameCounter : MonoBehaviour {
	
	public  float updateInterval = 0.5f;
	 
	private float accum = 0;
	private int frames = 0;
	private float timeLeft;
	private string text = string.Empty;
	private GUIStyle style;	
	
	void Awake() {
		style = new GUIStyle();
	}
	
	void OnGUI() {
		GUI.Label(new Rect(50, 0, 100, 100), text, style);
	}
	
	void Start() {
		timeLeft = updateInterval;
	}
	
	void Update() {
		timeLeft -= Time.deltaTime;
		// Each frame adds its rate scaled by timeScale, and dividing by the frame count gives the
		// mean; at timeScale 1, a 20 ms frame adds 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if (timeLeft <= 0) {
			float fps = accum / (float)frames;
			text = "TPF: " + (1000f/fps).ToString("f2") + "ms" +"\n";
			text += "FPS: " + fps.ToString("f2");
			timeLeft = updateInterval;
			accum = 0;
			frames = 0;
			if(fps >= 30) {
				style.normal.textColor = Color.green;
			}else if(fps >= 10) {
				style.normal.textColor = Color.yellow;
			} else {
				style.normal.textColor = Color.red;
			}
		}
	}
}
