// Stand-in for the AdMob ad plugin (ButtonPauseScript shows a banner while paused). No ad is
// fetched or drawn: it keeps what would be shown (the banner's type, whether it is shown) and logs
// each call.
using UnityEngine;

public static class AdMobUnityPlugin {

	public static string BannerType { get; private set; }
	public static bool Shown { get; private set; }

	public static void SetPosition(string horizontal, string vertical) {
		Debug.Log("AdMob: banner position " + horizontal + " " + vertical);
	}

	public static void SetBanner(string type) {
		BannerType = type;
		Debug.Log("AdMob: banner type " + type);
	}

	public static void ShowAds() {
		Shown = true;
		Debug.Log("AdMob: show banner " + BannerType);
	}

	public static void HideAds() {
		Shown = false;
		Debug.Log("AdMob: hide banner");
	}
}
