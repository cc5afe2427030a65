/*
 * Shows video ads through Unity Ads or Vungle, each switched on by a flag in BecomeSettings. Start
 * initializes each enabled network. ShowVideo tries Unity Ads first and falls back to Vungle, and
 * does nothing if neither has an ad ready. Both networks report back through OnVideoFinished,
 * which raises the static BecomeVideoAdsFinished event only for completed views.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class BecomeVideoAds : MonoBehaviour {
    static BecomeVideoAds _instance = null;

    public static BecomeVideoAds Instance
    {
        get
            {
                // Looked up lazily on first access, and stays null if no such component exists in
                // the scene.
                if (_instance == null)
                {
                    _instance = (BecomeVideoAds)GameObject.FindObjectOfType(typeof(BecomeVideoAds));
                } 
                return _instance;
            }
    }  

    public static event Action BecomeVideoAdsFinished; 

    void Start () {
        if (BecomeSettings.Instance.VideoUnityAdsAPI)
            Advertisement.Initialize(BecomeSettings.Instance.VideoUnityAdsKey);

        if (BecomeSettings.Instance.VideoVungleAPI)
            Vungle.init(BecomeSettings.Instance.VideoVungleAppID);
    }

    void OnEnable () {
        // Subscribed only while enabled, so Vungle completions reach OnVideoFinished. Unity Ads
        // instead delivers its result through the Show callback.
        Vungle.onAdFinishedEvent += OnVideoFinished;
    }

    void OnDisable () {
        Vungle.onAdFinishedEvent -= OnVideoFinished;
    }

    void OnVideoFinished (bool completed) {
        if (completed && BecomeVideoAdsFinished != null)
            BecomeVideoAdsFinished();
    }

    public void ShowVideo () {
        if (ShowUnityAd()) {
            return;
        }

        if (ShowVungle()) {
            return;
        }
    }

    public bool ShowUnityAd () {
        if (!BecomeSettings.Instance.VideoUnityAdsAPI || !Advertisement.IsReady())
            return false;

        Advertisement.Show(new ShowOptions { resultCallback = result => OnVideoFinished(result == ShowResult.Finished) });
        return true;
    }

    public bool ShowVungle () {
        if (!BecomeSettings.Instance.VideoVungleAPI || !Vungle.isAdvertAvailable())
            return false;

        Vungle.playAd();
        return true;
    }
}
