/*
 * Shows a floating "+ammo" label. startAnim moves the object up 20 units over time, fades the
 * label during the last third and destroys the object 0.1 s after. Setting debug triggers one test
 * run from Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponFlyingAmmoController : MonoBehaviour
{
    public UILabel label;
    public bool debug;

    private System.Collections.IEnumerator dismissDelay(float time, float duration)
    {
        yield return new WaitForSeconds(time);
        TweenAlpha.Begin(label.gameObject, duration, 0);
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void startAnim(int ammo, float time)
    {
        label.text = "+" + ammo.ToString();
        Debug.Log("StartAnim:" + time);
        iTween.MoveTo(gameObject, iTween.Hash(
                "position", gameObject.transform.localPosition + new Vector3(0, 20, 0),
                "time", time,
                "islocal", true));
        // For example, time 1.5 waits 1.0 and then fades over 0.5.
        StartCoroutine(dismissDelay(time / 3 * 2, time / 3));
        Destroy(gameObject, time + 0.1f);

    }

    // Update is called once per frame
    private void Update()
    {
        if (debug)
        {
            startAnim(20, 1.0f);
            debug = false;
        }
    }
}
