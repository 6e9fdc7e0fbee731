// Stand-in for the ad service's plug-in: it shows no ad and keeps a record of each call.
using System.Collections.Generic;

public enum MoPubAdPosition { TOP_LEFT }

public static class MoPubAds
{
    public static string _interstitialOnGpEndId = "interstitial-gameplay-end";
    public static string _interstitialOnExit = "interstitial-exit";
    public static string _bannerAdUnitId = "banner";
    public static readonly List<string> calls = new List<string>();

    public static void loadAd(string adUnitId) => calls.Add("load " + adUnitId);
    public static void showAd(string adUnitId) => calls.Add("show " + adUnitId);
    public static void initBanner(string adUnitId, MoPubAdPosition position) => calls.Add("init " + adUnitId + " " + position);
    public static void showBanner() => calls.Add("show banner");
    public static void hideBanner() => calls.Add("hide banner");
}
