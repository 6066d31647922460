/*
 * Pulses the widget from white toward red and back while snipUIManager.showLuckAmmo is set. It
 * does this by moving rate between 1 and about 0.1 and writing it into the green and blue
 * channels.
 */
using UnityEngine;

/// <summary>
/// 子弹抖动
/// </summary>
public class SnipUIAmmoShake : MonoBehaviour {

    public UIWidget widget;

    public SnipUIManager snipUIManager;

    private float rate;

    private float speed;

    // Use this for initialization
    void Start()
    {
        speed = 0.0f;
        rate = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // A pulse starts only from rest. While rate is falling or rising, the later branches
        // apply, so rising past 1 clamps and stops. At -2 per second, falling from 1 to 0.1 takes
        // about 0.45 seconds.
        if (rate >= 1.0f && snipUIManager.showLuckAmmo && speed == 0.0f)
        {
            speed = -2.0f;
        }
        else if (rate < 0.1f)
        {
            speed = 2.0f;
        }
        else if (rate >= 1.0f)
        {
            rate = 1.0f;
            speed = 0.0f;
        }

        rate += speed * Time.deltaTime;

        widget.color = new Color(1.0f, rate, rate, widget.color.a);

    }
}
