/*
 * Spins its transform about z, with a speed that ramps until it passes maxSpeed, eases back to
 * zero, rests two seconds and then repeats.
 */
using UnityEngine;

public class SpinnerBtnRotation : MonoBehaviour
{
    public float speed;
    public float maxSpeed;
    public float acceleratedSpeed;
    public bool isUp;
    public bool isStatic;
    private float startFreeTime;
    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        if (!isStatic)
        {
            if (isUp)
            {
                // The change is applied once per frame; for example, with acceleratedSpeed -10 and
                // maxSpeed -300, the ramp takes 30 frames and the return at +5 per frame takes 60.
                speed += acceleratedSpeed;
            }
            else
            {
                speed -= acceleratedSpeed / 2;

            }

            if (speed < maxSpeed && isUp)
            {
                speed = maxSpeed;
                isUp = false;
            }

            if (speed > 0 && !isUp)
            {
                speed = 0;
                isUp = true;
                isStatic = true;
                startFreeTime = Time.time;
            }

        }
        else
        {
            // The rest period is measured from startFreeTime, which is set when speed crossed
            // zero.
            if (Time.time - startFreeTime > 2)
            {
                isStatic = false;
            }
        }

        Vector3 angle = this.transform.localRotation.eulerAngles;
        // speed is in degrees per second, scaled by the smoothed frame time.
        angle.z += speed * Time.smoothDeltaTime;

        this.transform.localRotation = Quaternion.Euler(angle);

    }
}
