using UnityEngine;
using System;

public class BecomeVideoAds : MonoBehaviour {
    static BecomeVideoAds _instance = null;

    public static BecomeVideoAds Instance
    {
        get
            {
                // Unity's null check also matches a destroyed instance, forcing a new search;
                // yields null if the scene has none.
                if (_instance == null)
                {
                    _instance = (BecomeVideoAds)GameObject.FindObjectOfType(typeof(BecomeVideoAds));
                } 
                return _instance;
            }
    }  

    public static event Action BecomeVideoAdsFinished; 

    void Start () {
    
    }

    /// <summary>
    /// The first provider returning true stops the chain.
    /// </summary>
    public void ShowVideo () {
        if (ShowUnityAd()) {
            return;
        }

        if (ShowVungle()) {
            return;
        }
    }

    public bool ShowUnityAd () {
        return false;
    }

    public bool ShowVungle () {
        return false;
    }
}
