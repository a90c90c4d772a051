// Stand-ins for the ad services: the Chartboost interstitial (SampleAd), the video ad script
// (GoogleMobileAdsDemoScript) over a stand-in of Unity Ads' Advertisement, and Audience Network's
// NativeAd. No ad is fetched: each logs what it would show, and nothing pays out.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class SampleAd : MonoBehaviour
{
    public void chartboostAdsInter()
    {
        Debug.Log("[ad] Chartboost interstitial shown");
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowUnityVideoWithAdmob()
    {
        Advertisement.Show();
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Debug.Log("[ad] video ad shown");
        }
    }
}

namespace AudienceNetwork
{
    public class NativeAd
    {
        public Action NativeAdWillLogImpression;

        /// <summary>There is no other thread here: the action runs at once.</summary>
        public void executeOnMainThread(Action action)
        {
            action();
        }
    }
}
