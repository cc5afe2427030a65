/*
 * Sample component that exercises BecomeAdPlugin and CloudSaveManager. Start begins ad
 * initialisation for the DOMAIN_7DAY code and requests permission if checkPermission reports it
 * missing. The enable and disable hooks attach and detach logging handlers for the plugin and
 * cloud-save events. OnGUI draws one button per operation and logs any returned strings.
 */
using UnityEngine;
using SA.Common.Pattern;

public class BecomeAdSample : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // initAd only starts a coroutine, so the permission check below runs immediately rather
        // than after initialisation; Unity calls OnEnable before Start, so initAdComplete is
        // already subscribed when the result arrives.
        Singleton<BecomeAdPlugin>.Instance.initAd(BecomeAdPlugin.DOMAIN_7DAY);

        if (!Singleton<BecomeAdPlugin>.Instance.checkPermission())
            Singleton<BecomeAdPlugin>.Instance.requestPermission();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // The events are static, so each += here is paired with a -= in OnDisable; otherwise the
        // handlers would stay registered on a disabled or destroyed object.
        BecomeAdPlugin.InitAdComplete += initAdComplete;
        CloudSaveManager.ActionLogin += OnCloudLoin;
        CloudSaveManager.ActionGameLoadSuccess += OnCloudDataLoadSuccess;
        CloudSaveManager.ActionGameLoadFail += OnCloudDataLoadFail;
    }

    void OnDisable()
    {
        BecomeAdPlugin.InitAdComplete -= initAdComplete;
        CloudSaveManager.ActionLogin -= OnCloudLoin;
        CloudSaveManager.ActionGameLoadSuccess -= OnCloudDataLoadSuccess;
        CloudSaveManager.ActionGameLoadFail -= OnCloudDataLoadFail;
    }

    void OnCloudLoin(bool isSuccess)
    {
        Debug.Log("OnCloudLoin : " + isSuccess);
    }

    /// <summary>
    /// The third argument, the snapshot's last-modified timestamp, is received but not logged.
    /// </summary>
    void OnCloudDataLoadSuccess(string data, string date, long time)
    {
        Debug.Log("OnCloudDataLoadSuccess");
        Debug.Log(data);
        Debug.Log(date);
    }

    void OnCloudDataLoadFail()
    {
        Debug.Log("OnCloudDataLoadFail");
    }


    void initAdComplete(bool flag)
    {

        Debug.Log("initAdComplete : " + flag);

        
    }

    void OnGUI()
    {

        // The layout area spans the full width and leaves a 50-pixel strip at the bottom of the
        // screen free.
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height - 50));

        if (GUILayout.Button("Login", GUILayout.Height(100)))
        {
            Singleton<CloudSaveManager>.Instance.Login();
        }

        if (GUILayout.Button("Logout", GUILayout.Height(100)))
        {
            Singleton<CloudSaveManager>.Instance.Logout();
        }

        if (GUILayout.Button("SaveGame", GUILayout.Height(100)))
        {
            // Builds a JSON array of three strings and passes its serialised text to Save, which
            // only logs unless Google Play is connected.
            BecomeSDK.JSONObject j = new BecomeSDK.JSONObject();

            j.Add("data1");
            j.Add("data2");
            j.Add("data3");
            Singleton<CloudSaveManager>.Instance.Save(j.ToString());
        }

        if (GUILayout.Button("LoadGame", GUILayout.Height(100)))
        {
            Singleton<CloudSaveManager>.Instance.Load();
        }
        if (GUILayout.Button("getAlertData", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + Singleton<BecomeAdPlugin>.Instance.getAlertData());
        }

        if (GUILayout.Button("getCPMData", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + Singleton<BecomeAdPlugin>.Instance.getCPMData());
        }

        if (GUILayout.Button("getLiveCPMData", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + Singleton<BecomeAdPlugin>.Instance.getLiveCPMData());
        }

        if (GUILayout.Button("getAppsData", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + Singleton<BecomeAdPlugin>.Instance.getAppsData());
        }

        if (GUILayout.Button("getOfferwall", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + Singleton<BecomeAdPlugin>.Instance.getOfferwall());
        }

        if (GUILayout.Button("getOfferwallVersion", GUILayout.Height(100)))
        {
            Debug.Log("aaa : " + Singleton<BecomeAdPlugin>.Instance.getOfferwallVersion());
        }

        if (GUILayout.Button("showBannerMain", GUILayout.Height(100)))
        {
            // Passing true and false meets the plugin's show condition, so the banner appears once
            // initialisation has succeeded and ad-free is not set.
            Singleton<BecomeAdPlugin>.Instance.showBannerMain(true, false);
        }

        if (GUILayout.Button("showBannerInGame", GUILayout.Height(100)))
        {
            Singleton<BecomeAdPlugin>.Instance.showBannerInGame(true, false);
        }

        if (GUILayout.Button("hideBanner", GUILayout.Height(100)))
        {
            Singleton<BecomeAdPlugin>.Instance.hideBanner();
        }

        GUILayout.EndArea();
    }


}
