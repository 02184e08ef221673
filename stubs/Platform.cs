// Stands in for the ads/billing/platform SDK face: ads are ready, no splash time is left, every purchase comes back unpaid.
using UnityEngine;

public static class Platform
{
    public static void ShowFullScreenSmall()
    {
        Debug.Log("Platform: interstitial ad shown");
    }

    public static void HideFeatureView()
    {
        Debug.Log("Platform: feature view hidden");
    }

    public static void buyGood(int goodID)
    {
        Debug.Log("Platform: good " + goodID + " was not paid");
    }

    public static float GetTimeLeft()
    {
        return 0f;
    }

    public static void HideFakeLoading()
    {
        Debug.Log("Platform: fake loading hidden");
    }

    public static bool IsUnityAdsReady()
    {
        return true;
    }
}
