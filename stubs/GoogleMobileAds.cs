// Plain stand-in for the Google Mobile Ads plug-in's interstitial script: no ad network is reached.
// A request loads one interstitial; showing a loaded one logs it and uses it up.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class GoogleMobileAdsDemoScript {
		static bool loaded;

		public static void RequestInterstitial () {
			loaded = true;
		}

		public static void ShowInterstitial () {
			if (loaded) {
				Debug.Log("Interstitial shown");
				loaded = false;
			}
		}
	}
}
