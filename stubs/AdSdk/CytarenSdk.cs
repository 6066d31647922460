// Stand-in for the Cytaren ad SDK: ShowInterstitial only logs the request; no ad is shown and nothing is paid.
using UnityEngine;

public class CytarenSdk
{
	static CytarenSdk instance;

	public static CytarenSdk Instance { get { return instance ?? (instance = new CytarenSdk()); } }

	public void ShowInterstitial() { Debug.Log("CytarenSdk: ShowInterstitial (no ad shown)"); }
}
