// Stand-ins for the ad SDKs (AdColony, Tapjoy, the Zenvirix cross-promotion): each request is
// logged and no ad is ever available.
using UnityEngine;

public static class AdColony
{
    /// <summary>
    /// Always false here; the AdColony SDK answers true once that zone has a video ad ready.
    /// </summary>
    public static bool IsVideoAvailable(string zoneId) { Debug.Log("adcolony: video asked in " + zoneId + ", none available"); return false; }
    public static bool IsV4VCAvailable(string zoneId) { Debug.Log("adcolony: rewarded video asked in " + zoneId + ", none available"); return false; }
    public static void ShowVideoAd(string zoneId) { Debug.Log("adcolony: no video to show in " + zoneId); }
    public static void ShowV4VC(bool popup, string zoneId) { Debug.Log("adcolony: no rewarded video to show in " + zoneId); }
}

public static class TapjoyPlugin
{
    public static void ShowOffers() { Debug.Log("tapjoy: offers asked, none available"); }
}

public class ZenvirixCMS
{
    public static readonly ZenvirixCMS Instance = new ZenvirixCMS();
    public void StartCMSAction(string action) { Debug.Log("zenvirix: action " + action + " asked, no ad available"); }
    public bool IsActionLoaded(string action) { Debug.Log("zenvirix: action " + action + " not loaded"); return false; }
}
