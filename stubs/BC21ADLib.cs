// Stand-in for the 21G ad library BC21ADLib: prints the ads it is asked to show. A front ad is shown
// only after Init, and the player closes it at once.
using System;
using UnityEngine;

public static class BC21ADLib
{
    public enum Domain { _21G }

    public enum Orientation { portrait }

    static bool started;

    public static void Init(Domain domain, Orientation orientation, Vector2 screenSize, bool testMode, bool logMode, SystemLanguage language)
    {
        started = true;
        Debug.Log("BC21ADLib Init : " + domain + " " + orientation + " " + screenSize.x + "x" + screenSize.y + " " + language);
    }

    public static void ReqADFront(Action closed, bool show)
    {
        if (!started) return;
        Debug.Log("BC21ADLib front ad shown");
        Debug.Log("BC21ADLib front ad closed");
        closed();
    }

    public static void ReqADIcon(bool show)
    {
        Debug.Log("BC21ADLib icon ad shown");
    }

    public static void HideADIcon()
    {
        Debug.Log("BC21ADLib icon ad hidden");
    }
}
