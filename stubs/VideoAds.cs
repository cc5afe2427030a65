// Stand-ins for the Unity Ads and Vungle video networks: ready once initialised with a non-empty key;
// a shown video is printed and played to its end at once.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static string gameId;

        public static void Initialize(string gameId)
        {
            Advertisement.gameId = gameId;
        }

        public static bool IsReady()
        {
            return !string.IsNullOrEmpty(gameId);
        }

        public static void Show(ShowOptions options)
        {
            Debug.Log("Unity Ads video shown : " + gameId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}

public static class Vungle
{
    static string appId;

    /// <summary>Raised when a video ends; true when it was watched to its end.</summary>
    public static event Action<bool> onAdFinishedEvent = delegate { };

    public static void init(string appId)
    {
        Vungle.appId = appId;
    }

    public static bool isAdvertAvailable()
    {
        return !string.IsNullOrEmpty(appId);
    }

    public static void playAd()
    {
        Debug.Log("Vungle video shown : " + appId);
        onAdFinishedEvent(true);
    }
}
