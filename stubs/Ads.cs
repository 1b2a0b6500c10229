// Stand-in for the Android ad plug-in (banner and interstitial): it shows no ad. It keeps whether
// the banner is shown and how many interstitials were asked for, and prints a line on each change.
using UnityEngine;

public class AndroidAdMobBanner {
	public static AndroidAdMobBanner instance = new AndroidAdMobBanner ();
	public bool shown;

	public void ShowBanner () { Set (true); }
	public void HideBanner () { Set (false); }
	void Set (bool value) {
		if (shown != value) {
			Debug.Log ("[ad] banner " + (value ? "shown" : "hidden"));
		}
		shown = value;
	}
}

public class AndroidAdMobBannerInterstitial {
	public static AndroidAdMobBannerInterstitial instance = new AndroidAdMobBannerInterstitial ();
	public int asked;

	public void ShowBanner () {
		asked++;
		Debug.Log ("[ad] interstitial asked for (" + asked + ")");
	}
}
