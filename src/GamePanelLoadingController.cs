/*
 * Fades the ts textures out together, then destroys this object once alpha reaches zero.
 */
using UnityEngine;

public class GamePanelLoadingController : MonoBehaviour
{
	public UITexture[] ts;
	float alpha;
	public float speed = 2;

    void Start()
    {
        alpha=1;
    }

    void Update()
    {
        // At speed 2, a full fade takes half a second.
        alpha-=speed*Time.deltaTime;
		if (alpha<=0)
			GameObject.Destroy(this.gameObject);
		
		foreach (var t in ts) {
			t.alpha=alpha;
		}
    }
}
