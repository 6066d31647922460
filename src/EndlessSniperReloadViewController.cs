/*
 * Plays a seven-frame reload animation over a given duration: it shows the background and sprite,
 * steps from reload0 to reload6, then hides both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class EndlessSniperReloadViewController : MonoBehaviour {
    public GameObject g;
    public GameObject bg;
    public bool test;
    private float duration;
	// Use this for initialization
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update () {
        // Setting test in the inspector plays one 2-second reload.
        if (test)
        {
            startReload(2);
            test = false;
        }
	}
    IEnumerator reload()
    {
        bg.SetActive(true);
        g.SetActive(true);
        g.GetComponent<UISprite>().spriteName = "reload" + 0;
        // Each of the seven frames lasts a seventh of the duration; 2 seconds gives about 0.29
        // seconds per frame.
        float clipTime = duration / 7.0f;
        yield return new WaitForSeconds(clipTime);
        for (int i = 0; i < 6; i++)
        {
            g.GetComponent<UISprite>().spriteName = "reload" + (i + 1);
            yield return new WaitForSeconds(clipTime);
        }
        g.SetActive(false);
        bg.SetActive(false);
    }



    public void startReload(float duration)
    {
        this.duration = duration;
        // Stopping running coroutines lets a new reload restart the animation instead of
        // overlapping an earlier one.
        StopAllCoroutines();
        StartCoroutine(reload());
    }
}
