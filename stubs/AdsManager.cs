// Stand-in for the ads plug-in (a banner and interstitials). It serves no ad: it keeps whether it
// is initialised and whether the banner and the interstitial are showing, so that a run can read them.
using UnityEngine;

public class AdsManager
{
    static AdsManager shared;

    public string admobBannerID;
    public bool showBannerAtTop;
    public string admobIntertitialID;

    public bool IsInitialized { get; private set; }
    public bool IsBannerShowing { get; private set; }
    public bool IsInterstitialShowing { get; private set; }

    /// <summary>The one instance, which outlives scene loads.</summary>
    public static AdsManager SharedObject() => shared ??= new AdsManager();

    public void Initialize() => IsInitialized = true;

    public void ShowBanner() => IsBannerShowing = true;

    public void HideBanner() => IsBannerShowing = false;

    public void ShowAdmobInterstitial()
    {
        IsInterstitialShowing = true;
        Debug.Log("Ads: interstitial shown");
    }

    /// <summary>Also what the user closing the interstitial does.</summary>
    public void HideAdmobInterstitial() => IsInterstitialShowing = false;
}
