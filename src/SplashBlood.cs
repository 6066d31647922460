/*
 * Shows a blood splash sprite at a random size, angle and position, then fades it out. ShowBlood
 * only restarts it once alpha has reached zero, and Update lowers alpha each frame and hides the
 * sprite when it is spent. Start caches the sprite, so it must run before any other call.
 */
using UnityEngine;

public class SplashBlood : MonoBehaviour {
	public float speed;
	public bool debug = false;
	
	private UISprite sprite;
	
	public bool isShowing()
	{
		return sprite.alpha > 0;
	}
	public void ShowBlood()
	{
		if (sprite.alpha <= 0)
		{
			// The fade takes 1.167 / speed seconds, e.g. 1.167 s at speed 1.
			sprite.alpha = 1.167f;
			// scale
			float scale = Random.Range(101f, 220.0f);
        	transform.localScale = new Vector3(scale, scale, 1);
			
			float randAngle = Random.Range(0f, 360f);
			transform.localRotation = Quaternion.Euler(0, 0, randAngle);
			
			// position
			float posX = NGUITools.GetRoot(this.gameObject).GetComponent<UIRoot>().GetFixedWidth();
			float posY = NGUITools.GetRoot(this.gameObject).GetComponent<UIRoot>().manualHeight;
			
			// Each value is a random offset around the centre, e.g. width 1280 gives x from -640
			// to 640.
			posX = Random.Range(-posX / 2, posX / 2);
			posY = Random.Range(-posY / 2, posY / 2);
			
			transform.localPosition = new Vector3(posX, posY, 0.0f);
		}
	}
	
	// Use this for initialization
	void Start () {
		sprite = gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if (sprite.alpha > 0)
		{
			sprite.alpha -= Time.deltaTime * speed;
			sprite.enabled = true;
		}
		else
		{
			sprite.enabled = false;
		}
		
		// Shows one splash, then clears itself.
		if (debug == true)
		{
			ShowBlood();
			debug = false;
		}
	}
}
