/*
 * Keeps one RTBScene per scene slot and, on a load request, starts that slot's fetch only when its
 * state for the ad type is idle, completed or failed. Success events go through a private handler
 * to ConsoliAds.Instance.replaceAndLoadRTBAdNetworkInSceneList, and failure events go straight to
 * ConsoliAds.Instance.UpdateSceneFaildForRTB.
 */
using UnityEngine;
using UnityEngine.UI;
using ConsoliAdsLibrary;
using ConsoliAdsLibrary.json;
using ConsoliDLL;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;


public class RTBManager
{
    RTBScene[] sceneList;
    public RTBManager(int size)
    {
        // Later calls use sceneIndex directly as an index into this array, so it must lie in 0 to
        // size-1; for example, size 3 gives slots 0, 1 and 2.
        sceneList = new RTBScene[size];
        for (int i = 0; i < size; i++)
            sceneList[i] = new RTBScene();
    }
    public void LoadAdNetworkFromAPI(int sceneIndex, int sceneID, RequestedAdType requestedAdType, bool isFirstCall, bool userConsent)
    {
        // Any other state matches no case, so the call does nothing for that slot.
        switch (sceneList[sceneIndex].GetSceneState(requestedAdType))
        {
            case RequestState.Idle:
            case RequestState.Completed:
            case RequestState.Failed:
                if (requestedAdType == RequestedAdType.InterstitialAd)
                {
                    sceneList[sceneIndex].getRTBAdNetwork(sceneIndex, sceneID, requestedAdType, isFirstCall, userConsent);
                    // Removing before adding leaves exactly one subscription per handler, however
                    // often the same slot is loaded.
                    sceneList[sceneIndex].onGetRTBInterstitialSuccess -= OnFetchCompletedWithNewScene;
                    sceneList[sceneIndex].onGetRTBInterstitialSuccess += OnFetchCompletedWithNewScene;

                    sceneList[sceneIndex].onGetRTBInterstitialFail -= ConsoliAds.Instance.UpdateSceneFaildForRTB;
                    sceneList[sceneIndex].onGetRTBInterstitialFail += ConsoliAds.Instance.UpdateSceneFaildForRTB;
                }
                else
                {
                    // Every ad type other than InterstitialAd is wired to the rewarded video
                    // events.
                    sceneList[sceneIndex].getRTBAdNetwork(sceneIndex, sceneID, requestedAdType, isFirstCall, userConsent);
                    sceneList[sceneIndex].onGetRTBRewardedVideoSuccess -= OnFetchCompletedWithNewScene;
                    sceneList[sceneIndex].onGetRTBRewardedVideoSuccess += OnFetchCompletedWithNewScene;

                    sceneList[sceneIndex].onGetRTBRewardedVideoFail -= ConsoliAds.Instance.UpdateSceneFaildForRTB;
                    sceneList[sceneIndex].onGetRTBRewardedVideoFail += ConsoliAds.Instance.UpdateSceneFaildForRTB;
                }
                break;

        }
    }

    // A named handler, so that a tracker asked again can take it off before adding it.
    void OnFetchCompletedWithNewScene(RequestedAdType adtype, int index, string NewScene, bool isFirstCallFromAPI)
    {
        CALogManager.Instance.Log("RTBNetworkResponseInterface OnFetchCompletedWithNewScene");
        ConsoliAds.Instance.replaceAndLoadRTBAdNetworkInSceneList(adtype, index, NewScene, isFirstCallFromAPI);
    }
}
