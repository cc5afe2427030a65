/*
 * Bridges Unity to an Android Java ad library through one lazily created AndroidJavaObject. initAd
 * starts a coroutine that tries connectServer up to three times, then sets up the banner view, and
 * after a three-second pause raises the static InitAdComplete event with the outcome. The
 * isInitSuccess flag set by connectServer gates most later calls: while it is false, the getters
 * return fixed fallbacks and the banner and install methods do nothing. Off Android the Java
 * object stays null, so guarded calls do nothing and initialisation reports failure. An ad-free
 * choice kept in PlayerPrefs blocks banners from being shown.
 */
using UnityEngine;
using System.Collections;
using BecomeSDK;
using System;
using SA.Common.Pattern;
public class BecomeAdPlugin : Singleton<BecomeAdPlugin>
{


    public static string DOMAIN_7DAY = "A00001";
    public static string DOMAIN_21G = "A00002";
    public static string DOMAIN_QUIZ = "A00003";
    public static string DOMAIN_1SEC = "A00004";

    /// <summary>
    /// PlayerPrefs key where setAdFree stores 1; getAdFree treats any other stored value, or no
    /// value, as not ad-free.
    /// </summary>
    static string BecomeAd_Free = "BecomeAd_Free";

    static AndroidJavaObject _android;

    /// <summary>
    /// When false, initAdForCorutine skips banner setup and the show and hide banner methods return
    /// at once.
    /// </summary>
    public bool ShowBanner = true;

    public bool isInitSuccess = false;

    int retry=0;

    public static event System.Action<bool> InitAdComplete;

    public static  AndroidJavaObject Android
    {
        get
        {
            // The object is created on first access and only on an Android player; on any other
            // platform this returns null, which every null-guarded caller treats as nothing to do.
            if (Application.platform == RuntimePlatform.Android && _android == null)
            {
                _android = new AndroidJavaObject("com.become.library.BecomeAdLibrary");
            }
            return _android;
        }
    }




    public void initAd(string domain)
    {

        // Resets the attempt budget to three before starting; the coroutine below reads and
        // decrements this same field.
        retry = 3;
        StartCoroutine(initAdForCorutine(BecomeSettings.Instance.BannerCaulyKey, BecomeSettings.Instance.BannerAdmobKey, domain));

    }



    public void showNotificationWithDownload(string title,int progress,int max)
    {

        if (Android != null)
        {
            Android.Call("showNotificationWithDownload", title, progress, max);
        }

    }

    public void hideNotificationWithDownload()
    {
        if (Android != null)
        {
            Android.Call("hideNotificationWithDownload");
        }
    }


    public void endLibrary()
    {
        if (Android != null)
        {
            Android.Call("endLibrary");
        }
    }


    IEnumerator initAdForCorutine(string keyCauly, string keyAdmob, string domain)
    {
        // Worst case is three attempts of up to five one-second polls each, plus a one-second
        // pause after each failure: about 18 seconds before the banner step, and 21 before the
        // event fires.
        while(retry>0)
        {
            yield return StartCoroutine(connectServer(domain));
            retry--;
            if (isInitSuccess) break;
            yield return new WaitForSeconds(1f);
        }

       

        // Banner setup runs whether or not the connection succeeded; a network disabled in
        // BecomeSettings gets an empty key instead of its configured one.
        if (ShowBanner)
        {
            if (!BecomeSettings.Instance.BannerAdmobAPI)
                keyAdmob = string.Empty;

            if (!BecomeSettings.Instance.BannerCaulyAPI)
                keyCauly = string.Empty;
            if (Android != null)
                Android.Call("initBannerView", keyCauly, keyAdmob);
        }

        // The event fires three seconds after banner setup and carries the final isInitSuccess
        // value, so subscribers must be attached before then.
        yield return new WaitForSeconds(3f);

        if(InitAdComplete!=null)
            InitAdComplete(this.isInitSuccess);

    }


    public string GetLanguageCode()
    {
        string LanguageCode = "KO";

        switch(Application.systemLanguage)
        {
            case SystemLanguage.Korean : LanguageCode = "KO"; break;
            case SystemLanguage.Japanese: LanguageCode = "JA"; break;
            case SystemLanguage.ChineseTraditional: LanguageCode = "ZH-CHT"; break;
            case SystemLanguage.ChineseSimplified: LanguageCode = "ZH-CHS"; break;
            case SystemLanguage.English: LanguageCode = "EN"; break;
            default: break;
        }

        return LanguageCode;
    }

    public IEnumerator connectServer(String domain)
    {

        String languageCode = GetLanguageCode();

        // Without the Java object the flag is forced to false, so the caller's loop spends its
        // remaining attempts and then reports failure.
        if (Android == null)
        {
            this.isInitSuccess = false;
            yield break;
        }

        Android.Call("startLibrary", domain, languageCode);

        // Polls once per second up to five times. State 1 sets success and the loop condition then
        // ends it, state 2 ends it as a failure, and any other state keeps waiting until the count
        // runs out.
        float timeOut = 5.0f;
        
        do
        {
            yield return new WaitForSeconds(1f);
            timeOut--;
            int process = Android.Call<int>("getInitLibrary");

            if (process == 1)
            {
                this.isInitSuccess = true;
                continue;
            }
            else if (process == 2)
            {
                this.isInitSuccess = false;
                break;
            }

        }
        while (timeOut > 0 && !this.isInitSuccess);

    }



    /// <summary>
    /// Each getter below returns a fixed fallback until initialisation has succeeded: an empty
    /// string for data, "1" for the app version, 2 for the timers and false for isUseBecomeAd.
    /// </summary>
    public string getAlertData()
    {
        if (!isInitSuccess)
            return string.Empty;
        return Android.Call<String>("getAlertData");
    }

    public string getCPMData()
    {
        if (!isInitSuccess)
            return string.Empty;
        return Android.Call<String>("getCPMData");
    }

    public string getLiveCPMData()
    {
        if (!isInitSuccess)
            return string.Empty;
        return Android.Call<String>("getLiveCPMData");

    }

    public string getAppVersion()
    {
        if (!isInitSuccess)
            return "1";
        return Android.Call<String>("getAppVersion");

    }

    public string getAppsData()
    {
        if (!isInitSuccess)
            return string.Empty;
        return Android.Call<String>("getAppsData");
    }

    public string getOfferwall()
    {
        if (!isInitSuccess)
            return string.Empty;
        return Android.Call<String>("getOfferwall");

    }

    public string getOfferwallVersion()
    {
        if (!isInitSuccess)
            return string.Empty;
        return Android.Call<String>("getOfferwallVersion");
    }

    public bool isUseBecomeAd()
    {
        if (!isInitSuccess) return false;
        return true;
    }

    public string getAppCode()
    {
        if (!isInitSuccess) return string.Empty;
        return Android.Call<String>("getAppCode");
    }

    public long getCPMTimer()
    {
        if (!isInitSuccess) return 2;
        return Android.Call<long>("getCPMTimer");
    }

    public long getLiveCPMTimer()
    {
        if (!isInitSuccess) return 2;
        return Android.Call<long>("getLiveCPMTimer");
    }

    /// <summary>
    /// Converts density-independent pixels using the 160-dpi baseline: 50 dp at 320 dpi gives 50 *
    /// 320 / 160 = 100 pixels, and a Screen.dpi of 0 yields 0.
    /// </summary>
    public int dpToPixel(int dp = 50)
    {
        return (int)(dp * Screen.dpi / 160);
    }

    public void appInstallReady(string code,string packageName,string stType)
    {
        if (!isInitSuccess) return ;
        Android.Call("appInstallReady", code, packageName, stType);

    }

    /// <summary>
    /// Shows the banner only when banners are enabled, ad-free is not set, initialisation
    /// succeeded, the first argument is true and the second is false; showBannerInGame applies the
    /// same checks.
    /// </summary>
    public void showBannerMain(bool isClosedFrontAd, bool IsActiveADMid)
    {
        if (!ShowBanner) return;
        if (getAdFree()) return;

        if (!isInitSuccess) return;

        if (isClosedFrontAd == true && IsActiveADMid == false)
        {
            Android.Call("showBannerMain");
        }
    }


    public void showBannerInGame(bool isClosedFrontAd, bool IsActiveADMid)
    {
        if (!ShowBanner) return;
        if (getAdFree()) return;

        if (!isInitSuccess) return;

        if (isClosedFrontAd == true && IsActiveADMid == false)
        {
            Android.Call("showBannerInGame");
        }
    }

    public void hideBanner()
    {
        if (!ShowBanner) return;

        if (!isInitSuccess) return;

        Android.Call("hideBanner");
    }


    void OnApplicationPause(bool pause)
    {
        if (pause == true)
        {

        }
    }

    /// <summary>
    /// hideBanner still returns early if banners are disabled or initialisation has not succeeded,
    /// but the stored flag blocks later show calls either way.
    /// </summary>
    public void setAdFree()
    {
        PlayerPrefs.SetInt(BecomeAd_Free, 1);

        hideBanner();
      
    }

    public bool getAdFree()
    {
        int result = PlayerPrefs.GetInt(BecomeAd_Free, 0);

        if (result == 1)
            return true;

        return false;
    }


    /// <summary>
    /// Unlike the ad getters, the permission calls check only that the Java object exists, not
    /// isInitSuccess.
    /// </summary>
    public bool checkPermission()
    { 
        if (Android == null) return false;
        return Android.Call<bool>("checkPermission");
    }

    public void requestPermission()
    {
        if (Android != null)
        {
            Android.Call("requestPermission");
        }
    }




}
