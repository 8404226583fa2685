using UnityEngine;

/// <summary>
/// Sets up ads when the scene starts.
/// </summary>
public class AdsInitlization : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdsManager ads = AdsManager.SharedObject();
		ads.admobBannerID = "YOUR_ADMOB_BANNER_ID";
		// False puts the banner at the bottom of the screen.
		ads.showBannerAtTop = false;
		ads.admobIntertitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
		ads.Initialize ();
		ads.ShowBanner ();
		ads.ShowAdmobInterstitial ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
