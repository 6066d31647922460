// Stand-in for the analytics kit: ThirdPartUtil.CountlyEvent only logs the event; nothing is sent.
using UnityEngine;

public class ThirdPartUtil
{
	public static void CountlyEvent(string key) { Debug.Log("Countly event " + key); }

	public static void CountlyEvent(string key, string segmentKey, string segmentValue) { Debug.Log("Countly event " + key + " " + segmentKey + "=" + segmentValue); }
}
