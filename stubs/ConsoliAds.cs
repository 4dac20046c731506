// Stand-in for the ad SDK: no ad service and no RTB server can be had, so the SDK logs what it is
// asked, and an RTB request answers no bid on a later frame unless a test has given it one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ConsoliAdsLibrary
{
    public enum RequestedAdType { InterstitialAd, RewardedVideoAd }

    public enum RequestState { Idle, Requesting, Completed, Failed }

    public class CALogManager
    {
        public static CALogManager Instance = new CALogManager();
        public void Log(string message) => Debug.Log("CALog: " + message);
    }

    public class ConsoliAds
    {
        public static ConsoliAds Instance = new ConsoliAds();

        public void ShowInterstitial(int sceneIndex) =>
            CALogManager.Instance.Log("ShowInterstitial " + sceneIndex);

        public void replaceAndLoadRTBAdNetworkInSceneList(RequestedAdType adType, int sceneIndex, string adNetwork, bool isFirstCall) =>
            CALogManager.Instance.Log($"replaceAndLoadRTBAdNetworkInSceneList {adType} {sceneIndex} {adNetwork} {isFirstCall}");

        public void UpdateSceneFaildForRTB(RequestedAdType adType, int sceneIndex, bool isFirstCall) =>
            CALogManager.Instance.Log($"UpdateSceneFaildForRTB {adType} {sceneIndex} {isFirstCall}");
    }

    public class RTBScene
    {
        // The ad network a won bid names; only a test's own call sets it.
        public static string Bid;
        Dictionary<RequestedAdType, RequestState> states = new Dictionary<RequestedAdType, RequestState>();

        public event Action<RequestedAdType, int, string, bool> onGetRTBInterstitialSuccess, onGetRTBRewardedVideoSuccess;
        public event Action<RequestedAdType, int, bool> onGetRTBInterstitialFail, onGetRTBRewardedVideoFail;

        public RequestState GetSceneState(RequestedAdType adType) =>
            states.TryGetValue(adType, out var state) ? state : RequestState.Idle;

        public void getRTBAdNetwork(int sceneIndex, int sceneID, RequestedAdType adType, bool isFirstCall, bool userConsent)
        {
            states[adType] = RequestState.Requesting;
            var bid = Bid;
            Engine.Later(() =>
            {
                bool interstitial = adType == RequestedAdType.InterstitialAd;
                states[adType] = bid == null ? RequestState.Failed : RequestState.Completed;
                if (bid == null)
                    (interstitial ? onGetRTBInterstitialFail : onGetRTBRewardedVideoFail)?.Invoke(adType, sceneIndex, isFirstCall);
                else
                    (interstitial ? onGetRTBInterstitialSuccess : onGetRTBRewardedVideoSuccess)?.Invoke(adType, sceneIndex, bid, isFirstCall);
            });
        }
    }
}

namespace ConsoliAdsLibrary.json { }
namespace ConsoliDLL { }
