using UnityEngine;

public class GameAds : MonoBehaviour {

  public bool gameOver;

  void Start () {
  }

  void Update () {
    // Polled every frame: a value of 1 under any of these three keys puts the scene in the ad
    // state.
    if(PlayerPrefs.GetInt("MisiionFailed") == 1 || PlayerPrefs.GetInt("MisiionCompleted") == 1 || PlayerPrefs.GetInt("Paused") == 1  ){  
      // gameOver latches so the interstitial is requested once per entry into that state, while
      // the banner is shown every frame.
      if(!gameOver) {
         AdsManager interstitialAds = AdsManager.SharedObject();
         interstitialAds.ShowAdmobInterstitial();
         gameOver = true;
      }
      AdsManager bannerAds = AdsManager.SharedObject();
      bannerAds.ShowBanner();
    } else {
         AdsManager adsManager = AdsManager.SharedObject();
         adsManager.HideBanner();
         adsManager.HideAdmobInterstitial();
         // Clearing the latch lets the next entry into that state show the interstitial again.
         gameOver = false;    
     }
  }
}
