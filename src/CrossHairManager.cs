using UnityEngine;

/// <summary>
/// The cross hair in the middle of the screen (FPSPlayer hides it while zoomed or reloading). It
/// turns red while the view centre is on a zombie's head and orange on its body.
/// </summary>
public class CrossHairManager : MonoBehaviour {
	public UISprite crossHairSprite;
	public float range = 500f;
	public Color normalColor = Color.white;
	public Color bodyColor = new Color(1f, 0.5f, 0f, 1f);
	public Color headColor = Color.red;

	void Update(){
		Camera cam = Camera.main;
		if(cam == null){
			return;
		}
		Color c = normalColor;
		RaycastHit hit;
		if(Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, range)){
			if(hit.collider.gameObject.tag == "ZombieHead"){
				c = headColor;
			}else if(hit.collider.gameObject.tag == "ZombieBody"){
				c = bodyColor;
			}
		}
		crossHairSprite.color = new Color(c.r, c.g, c.b, crossHairSprite.color.a);
	}
}
