/*
 * Drives a two-position toggle. Releasing a press picks the side opposite to the current rate.
 * LateUpdate then eases rate toward 0 or 1, and every frame it uses rate to place the block and to
 * set the background. A named method on the listener object is told the new state through
 * SendMessage.
 */
using UnityEngine;

public class SnipUISwitcher : MonoBehaviour {
	public enum MODE {STATIC, UP, DOWN};	
	
	public float rate;
	/// <summary>
	/// LateUpdate places the block at distance * (rate - 0.5), so with 30.948 it sits near -15.474
	/// at rate 0 and near +15.474 at rate 1.
	/// </summary>
	public float distance = 30.948f;
	
	public Transform block;
	public UISwitcherBg switcherBg;
	public GameObject eventListener;
	public string eventFuncName;
	
	private MODE _mode;
	public MODE mode {
		get {return _mode;}
		set {
			_mode = value;
			if (_mode==MODE.UP)
				rate = 1.0f;
			else if (_mode==MODE.DOWN)
				rate = 0.0f;
				
		}
	}	
	
	private float lastCheckTime;
	/// <summary>
	/// 0 means idle, 1 means easing rate down to 0, and 2 means easing rate up to 1; only OnPress
	/// starts an animation.
	/// </summary>
	private int rateAnimationMode = 0;
	
	void LateUpdate (){
		if (rateAnimationMode==2){
			// Uses unscaled real time at 5 units per second, so a full sweep from 0 to 1 takes 0.2
			// s even when the time scale is zero.
			rate += (Time.realtimeSinceStartup-lastCheckTime) * 5.0f;
			lastCheckTime = Time.realtimeSinceStartup;
			
			if (rate>=1.0f){
				rate = 1.0f;
				rateAnimationMode = 0;				
			}			
		} else if (rateAnimationMode==1){
			rate -= (Time.realtimeSinceStartup-lastCheckTime) * 5.0f;
			lastCheckTime = Time.realtimeSinceStartup;
			
			if (rate<=0.0f){
				rate = 0.0f;
				rateAnimationMode = 0;				
			}			
		}
		
		switcherBg.rate = 1.0f - rate;
		block.localPosition = new Vector3(distance * (rate - 0.5f), block.localPosition.y, block.localPosition.z);
	}
	
	void OnPress(bool isPressed){
		if(!isPressed) {
			// On release, a rate below 0.5 animates up and sends true, and anything else animates
			// down and sends false; _mode is set directly so rate is not jumped by the setter.
			if (rate<0.5f){
				lastCheckTime = Time.realtimeSinceStartup;
				rateAnimationMode = 2;
				_mode = MODE.UP;
				if (eventListener!=null)
					eventListener.SendMessage(eventFuncName, true);
			}else {
				lastCheckTime = Time.realtimeSinceStartup;
				rateAnimationMode = 1;
				_mode = MODE.DOWN;
				if (eventListener!=null)
					eventListener.SendMessage(eventFuncName, false);
			}
		}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
