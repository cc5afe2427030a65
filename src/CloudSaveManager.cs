/*
 * Wraps Google Play sign-in and saved games behind a singleton and passes results on through
 * static events. Each event starts with an empty delegate, so it can be raised without a null
 * check. Login, Logout, Save and Load act only in the matching connection state and otherwise just
 * log that state. Load subscribes a one-shot handler that opens the first listed snapshot, whose
 * contents then arrive through ActionGameSaveLoaded. Save defers to a coroutine that writes a
 * snapshot under a fixed name with a formatted local time as its description, and conflicts are
 * resolved by keeping the newer snapshot.
 */
using UnityEngine;
using System.Collections;
using System;
using SA.Common.Pattern;

public class CloudSaveManager : Singleton<CloudSaveManager>
{

    public Texture2D TextureIcon;

    public static event System.Action<bool> ActionLogin = delegate { };

    public static event System.Action<string, string, long> ActionGameLoadSuccess = delegate { };

    public static event System.Action ActionGameLoadFail = delegate { };

    public static event System.Action ActionGameLoadEmpty = delegate { };

    bool _isInit;

    const string DATA_NAME = "TelriVoSaveFile";
    const string DATE_TIME = "DateTime";
    const string CURRENT_TICKS = "CurrentTicks";
    const string DATA = "Data";

    const bool LOG = true; 


    public bool IsLogin()
    {
        Debug.Log("IsLogin");
        if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            return true;
        return false;
    }

    public void Login()
    {
        Debug.Log("Login");
        // Connect is requested only when not already connected; the outcome reaches listeners
        // through OnConnectionResult as ActionLogin.
        if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        Singleton<GooglePlayConnection>.Instance.Connect();
        else
        Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
    }

    public void Logout()
    {
        Debug.Log("Logout");
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        Singleton<GooglePlayConnection>.Instance.Disconnect();
        else
        Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
    }

    public void Save(string saveData)
    {
        Debug.Log("Save DataLength : " + saveData.Length);
        if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            StartCoroutine(MakeScreenshotAndSaveGameData(saveData));
        }
        else
        Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());

    }


    public void Load()
    {
        Debug.Log("Loading saved games..");
        if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            // The handler removes itself when it runs, so each Load is answered once; the
            // subscription must be in place before LoadAvailableSavedGames is called.
            GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
            Singleton<GooglePlaySavedGamesManager>.Instance.LoadAvailableSavedGames();
        }
        else
        Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
    }

    void OnEnable()
    {
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;

        // These two handlers stay subscribed while the component is enabled, unlike the
        // save-result and available-saves handlers, which are added per request.
        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
    }

    void OnDisable()
    {
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;

        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;

    }


    private void OnPlayerDisconnected()
    {
        Debug.Log("OnPlayerDisconnected");
    }

    private void OnPlayerConnected()
    {
        Debug.Log("OnPlayerConnected");
    }

    private void OnConnectionResult(GooglePlayConnectionResult result)
    {
        // Raised for every connection result, success or failure, with IsSuccess as the argument.
        ActionLogin(result.IsSuccess);
        Debug.Log("ConnectionResul:  "+result.code.ToString());
    }

    private void ActionGameSaveResult(GP_SpanshotLoadResult result)
    {
        GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
        Debug.Log("ActionGameSaveResult: " + result.Message);
    }


    private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
    {
        if(result.IsSucceeded)
        {
            // Passes the snapshot's string data, its description (the date string written by
            // MakeScreenshotAndSaveGameData) and its last-modified timestamp.
            ActionGameLoadSuccess(result.Snapshot.stringData, result.Snapshot.meta.Description, result.Snapshot.meta.LastModifiedTimestamp);
        }
        else
        {
            ActionGameLoadFail();
        }

        Debug.Log("ActionGameSaveLoaded: " + result.Message);
    }

    private void ActionAvailableGameSavesLoaded(GooglePlayResult res)
    {
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;

        if(res.IsSucceeded)
        {
            // Only the first entry of the returned list is loaded; an empty list raises
            // ActionGameLoadEmpty rather than ActionGameLoadFail.
            if(GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count>0)
            {
                GP_SnapshotMeta metadata = GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0];
                GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(metadata.Title);
            }
            else
            {
                ActionGameLoadEmpty();
            }
        }
        else
        {
            ActionGameLoadFail();
        }
    }

    private void ActionConflict(GP_SnapshotConflict result)
    {

        Debug.Log("Conflict Detected: ");

        GP_Snapshot mLocalSave = result.Snapshot;
        GP_Snapshot mServerSave = result.ConflictingSnapshot;

        GP_Snapshot resolvedSnapshot = mLocalSave;

        // Keeps the local snapshot unless the server copy has a strictly later timestamp, so ties
        // go to the local one.
        if (mLocalSave.meta.LastModifiedTimestamp < mServerSave.meta.LastModifiedTimestamp)
        {
            resolvedSnapshot = mServerSave;
        }

        result.Resolve(resolvedSnapshot);
    }


    IEnumerator MakeScreenshotAndSaveGameData(string saveData)
    {

        yield return new WaitForEndOfFrame();


        DateTime now = DateTime.Now;
        // Month-first date with a 24-hour hour that has no leading zero; the slash is replaced by
        // the current culture's date separator.
        string dateTime = now.ToString("MM/dd/yyyy H:mm:ss");
        long currentTime = System.DateTime.Now.Ticks;

        // One-shot subscription: ActionGameSaveResult removes itself after logging the message.
        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;

        // Every save uses the same DATA_NAME title, with the formatted time as description and the
        // tick count as the last argument.
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(DATA_NAME, dateTime, TextureIcon,saveData, currentTime);
    }


}
