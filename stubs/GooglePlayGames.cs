// Stand-in for Google Play Games sign-in and saved games. The cloud is the GooglePlayCloud/ folder of
// the working directory, a file a snapshot; each GooglePlaySavedGamesManager component is one phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public int code;

    public bool IsSuccess { get { return code == 0; } }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;

    public static event Action ActionPlayerConnected = delegate { };
    public static event Action ActionPlayerDisconnected = delegate { };
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

    /// <summary>
    /// Here Connect succeeds at once with code 0 every time; the real sign-in goes through Google
    /// Play services and can fail.
    /// </summary>
    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        ActionPlayerConnected();
        ActionConnectionResultReceived(new GooglePlayConnectionResult());
    }

    public void Disconnect()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        ActionPlayerDisconnected();
    }
}

public class GooglePlayResult
{
    public bool IsSucceeded;
    public string Message;
}

public class GP_SnapshotMeta
{
    public string Title;
    public string Description;
    public long LastModifiedTimestamp;
}

public class GP_Snapshot
{
    public GP_SnapshotMeta meta;
    public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
    public GP_Snapshot Snapshot;
}

public class GP_SnapshotConflict
{
    public GP_Snapshot Snapshot;
    public GP_Snapshot ConflictingSnapshot;
    internal GooglePlaySavedGamesManager phone;

    /// <summary>Writes the chosen snapshot to the cloud and loads it.</summary>
    public void Resolve(GP_Snapshot snapshot)
    {
        phone.Write(snapshot);
        phone.Loaded(snapshot);
    }
}

public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
    const string CLOUD = "GooglePlayCloud";
    static readonly JsonSerializerOptions JSON = new JsonSerializerOptions { IncludeFields = true };

    public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult = delegate { };
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded = delegate { };
    public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded = delegate { };
    public static event Action<GP_SnapshotConflict> ActionConflict = delegate { };

    public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();

    // This phone's copy of each snapshot, as last saved or loaded here.
    readonly Dictionary<string, GP_Snapshot> copies = new Dictionary<string, GP_Snapshot>();

    static GP_Snapshot Read(string file)
    {
        return JsonSerializer.Deserialize<GP_Snapshot>(File.ReadAllText(file), JSON);
    }

    internal void Write(GP_Snapshot snapshot)
    {
        Directory.CreateDirectory(CLOUD);
        File.WriteAllText(Path.Combine(CLOUD, snapshot.meta.Title), JsonSerializer.Serialize(snapshot, JSON));
    }

    internal void Loaded(GP_Snapshot snapshot)
    {
        copies[snapshot.meta.Title] = snapshot;
        ActionGameSaveLoaded(new GP_SpanshotLoadResult { IsSucceeded = true, Message = "Snapshot loaded: " + snapshot.meta.Title, Snapshot = snapshot });
    }

    /// <summary>
    /// Here coverImage and playedTime are ignored; the real manager passes both to Google Play with
    /// the snapshot.
    /// </summary>
    public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long playedTime)
    {
        GP_Snapshot snapshot = new GP_Snapshot
        {
            meta = new GP_SnapshotMeta { Title = name, Description = description, LastModifiedTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
            stringData = data
        };
        Write(snapshot);
        copies[name] = snapshot;
        ActionGameSaveResult(new GP_SpanshotLoadResult { IsSucceeded = true, Message = "Snapshot saved: " + name, Snapshot = snapshot });
    }

    public void LoadAvailableSavedGames()
    {
        AvailableGameSaves = new List<GP_SnapshotMeta>();
        if (Directory.Exists(CLOUD))
            foreach (string file in Directory.GetFiles(CLOUD)) AvailableGameSaves.Add(Read(file).meta);
        ActionAvailableGameSavesLoaded(new GooglePlayResult { IsSucceeded = true, Message = AvailableGameSaves.Count + " saved games" });
    }

    public void LoadSpanshotByName(string name)
    {
        string file = Path.Combine(CLOUD, name);
        if (!File.Exists(file))
        {
            ActionGameSaveLoaded(new GP_SpanshotLoadResult { IsSucceeded = false, Message = "Snapshot not found: " + name });
            return;
        }
        GP_Snapshot cloud = Read(file);
        GP_Snapshot copy;
        if (copies.TryGetValue(name, out copy) && copy.meta.LastModifiedTimestamp != cloud.meta.LastModifiedTimestamp)
            ActionConflict(new GP_SnapshotConflict { Snapshot = copy, ConflictingSnapshot = cloud, phone = this });
        else
            Loaded(cloud);
    }
}
