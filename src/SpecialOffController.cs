/*
 * Shows a countdown for a timed special offer and hides its object when the offer was bought
 * today, has not started yet, or has run out. Start time, duration and last purchase come from the
 * player configuration, with times stored as tick strings, and the checks run every frame.
 */
using UnityEngine;

public class SpecialOffController : MonoBehaviour
{
    public UILabel content;
    public GameEntry gameEntry;

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        // DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds, and dividing again
        // by 60, 60 and 24 gives a whole day number; equal day numbers mean the last purchase was
        // today.
        long deltaPurchaseDay = (System.DateTime.Now.ToLocalTime().Ticks / 10000000 / 60 / 60 / 24) -
    (long.Parse(GameSetting.GetInstance().playerConfiguration.lastSpecialOffBuyTime) / 10000000 / 60 / 60 / 24);

        //今天已经购买过了
        if (deltaPurchaseDay <= 0)
        {
            this.gameObject.SetActive(false);
        }


        // Current time in whole seconds, on the same scale as the parsed start time below.
        long tick = System.DateTime.Now.ToLocalTime().Ticks / 10000000;

        long start = long.Parse(GameSetting.GetInstance().playerConfiguration.specialOffStartTime) / 10000000;
        // A negative value means the offer start lies in the future.
        long passed = tick - start;
        if (passed < 0)
        {
            Debug.Log("passed<0:" + passed);
            this.gameObject.SetActive(false);
        }
        else
        {
            // Remaining seconds are the duration in minutes times 60 minus the elapsed seconds;
            // for example, 120 min with 3475 s passed leaves 3725 s.
            long delta = GameSetting.GetInstance().playerConfiguration.specialOffDurationMin * 60 - passed;
            if (delta < 0)
            {
                Debug.Log("delta<0:" + delta + " passed:" + passed);
                this.gameObject.SetActive(false);
                delta = 0;
            }
            else
            {
                int hour = 0;
                int min = 0;
                int sec = 0;

                if (delta > 0)
                {
                    // 3725 s splits into 1 h, 2 min and 5 s and is shown as 1:02:05; only minutes
                    // and seconds are zero-padded.
                    hour = (int)(delta / 60 / 60);
                    min = (int)(delta / 60 % 60);
                    sec = (int)(delta % 60);
                }

                string hourStr = hour.ToString();
                string minStr = min.ToString();
                string secStr = sec.ToString();

                if (minStr.Length == 1)
                {
                    minStr = "0" + minStr;
                }
                if (secStr.Length == 1)
                {
                    secStr = "0" + secStr;
                }
                content.text = hourStr + ":" + minStr + ":" + secStr;
            }
        }
		
    }
}
