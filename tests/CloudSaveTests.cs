using System;
using System.Globalization;
using System.IO;
using System.Threading;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

public class CloudSaveTests : SceneTest
{
    /// <summary>
    /// The singleton finds the live CloudSaveManager component or adds a new one, so every use
    /// within a test reaches the same manager.
    /// </summary>
    static CloudSaveManager Cloud
    {
        get { return Singleton<CloudSaveManager>.Instance; }
    }

    [Fact]
    public void LoginAndLogoutReportTheConnectionAndSignedOutCallsOnlyPrintTheState()
    {
        bool? login = null;
        Action<bool> onLogin = success => login = success;
        CloudSaveManager.ActionLogin += onLogin;
        Cloud.Login();
        CloudSaveManager.ActionLogin -= onLogin;

        Assert.True(login);
        Assert.True(Cloud.IsLogin());

        // Logging out twice is expected to print the state twice but raise the disconnected
        // handler once. Saving while signed out must not create the cloud folder.
        Cloud.Logout();
        Cloud.Logout();
        Cloud.Save("data");
        Host.Run();

        Assert.False(Cloud.IsLogin());
        Assert.Equal(2, Lines("GooglePlayConnection.State : STATE_DISCONNECTED").Length);
        Assert.Single(Lines("OnPlayerDisconnected"));
        Assert.False(Directory.Exists("GooglePlayCloud"));
    }

    [Fact]
    public void SampleButtonsSaveTheGameAndLoadItBack()
    {
        string data = null, date = null;
        Action<string, string, long> loaded = (d, description, time) => { data = d; date = description; };
        CloudSaveManager.ActionGameLoadSuccess += loaded;
        new GameObject("BecomeAdSample").AddComponent<BecomeAdSample>();
        Host.Run();
        // Each button is pressed in its own Run, so sign-in finishes before the save and the save
        // before the load.
        foreach (string button in new[] { "Login", "SaveGame", "LoadGame" }) Host.Run(button);
        CloudSaveManager.ActionGameLoadSuccess -= loaded;

        Assert.Equal("[\"data1\",\"data2\",\"data3\"]", data);
        // The description is expected to be the save time, in MM/dd/yyyy H:mm:ss, within the last
        // minute.
        Assert.True(DateTime.ParseExact(date, "MM/dd/yyyy H:mm:ss", CultureInfo.InvariantCulture) > DateTime.Now.AddMinutes(-1));
        Assert.Equal(new[] { "True" }, Lines("OnCloudLoin : "));
        // An empty prefix makes Lines return every printed line, so this expects the loaded data
        // printed as a whole line.
        Assert.Contains(data, Lines(""));
    }

    [Fact]
    public void LoadingAnEmptyCloudOrAMissingSnapshotRaisesEmptyOrFail()
    {
        int empty = 0, fail = 0;
        Action onEmpty = () => empty++, onFail = () => fail++;
        CloudSaveManager.ActionGameLoadEmpty += onEmpty;
        CloudSaveManager.ActionGameLoadFail += onFail;
        Cloud.Login();
        // The cloud folder is empty here, so Load is expected to raise Empty. The direct load of a
        // missing name gets IsSucceeded false from the stub and is expected to raise Fail, once
        // each.
        Cloud.Load();
        GooglePlaySavedGamesManager.Instance.LoadSpanshotByName("TelriVoSaveFile");
        CloudSaveManager.ActionGameLoadEmpty -= onEmpty;
        CloudSaveManager.ActionGameLoadFail -= onFail;

        Assert.Equal((1, 1), (empty, fail));
    }

    [Fact]
    public void AConflictIsResolvedToTheNewerSave()
    {
        string data = null;
        Action<string, string, long> loaded = (d, description, time) => data = d;
        CloudSaveManager.ActionGameLoadSuccess += loaded;
        Cloud.Login();
        Cloud.Save("mine");
        Host.Run();
        // The pause gives the other phone's snapshot a later millisecond timestamp. With equal
        // stamps, LoadSpanshotByName would load it without a conflict.
        Thread.Sleep(5);
        // A second GooglePlaySavedGamesManager component has its own copies, so it acts as another
        // phone overwriting the same snapshot file.
        new GameObject("other phone").AddComponent<GooglePlaySavedGamesManager>().CreateNewSnapshot("TelriVoSaveFile", "later", null, "theirs", 0);
        // The cloud stamp now differs from this phone's copy, so a conflict is raised, and it is
        // expected to resolve to the newer "theirs".
        Cloud.Load();
        CloudSaveManager.ActionGameLoadSuccess -= loaded;

        Assert.Single(Lines("Conflict Detected"));
        Assert.Equal("theirs", data);
    }

    [Fact]
    public void JSONObjectWritesItsStringsAsAJsonArray()
    {
        BecomeSDK.JSONObject json = new BecomeSDK.JSONObject();
        json.Add("data1");
        json.Add("say \"hi\" \\");

        // A quote becomes \" and a backslash becomes \\ inside the array, written here as C#
        // escapes.
        Assert.Equal("[\"data1\",\"say \\\"hi\\\" \\\\\"]", json.ToString());
    }
}
