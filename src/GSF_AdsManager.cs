using ConsoliAdsLibrary;

public static class GSF_AdsManager
{
    // Asks the ad SDK to show the interstitial of that id.
    public static void ShowAdvertisement(int id, string placement)
    {
        ConsoliAds.Instance.ShowInterstitial(id);
    }
}
