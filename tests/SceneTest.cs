using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh phone: a new scene, no settings asset, an empty cloud, a new ad library and
/// no ad-free flag, signed out; Debug.Log's lines are captured. The ad server serves A00001 and A00002.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();

    static SceneTest()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("becomead").FullName);
        File.WriteAllLines("ad-server.txt", new[] { "A00001.getCPMData=cpm", "A00001.getAppVersion=3", "A00001.getCPMTimer=30", "A00002.getAppCode=A00002" });
        Environment.SetEnvironmentVariable("BECOME_AD_SERVER", "ad-server.txt");
    }

    protected SceneTest()
    {
        Console.SetOut(Log);
        foreach (string dir in new[] { "Resources", "GooglePlayCloud" })
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Reset(typeof(BecomeAOSSettings), "instance");
        Reset(typeof(BecomeAdPlugin), "_android");
        PlayerPrefs.SetInt("BecomeAd_Free", 0);
        GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
    }

    public void Dispose()
    {
        Host.Quit();
    }

    protected static void Reset(Type type, string field)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static void Asset(string name, string json)
    {
        Directory.CreateDirectory("Resources");
        File.WriteAllText(Path.Combine("Resources", name + ".json"), json);
    }

    protected static BecomeAdPlugin Plugin
    {
        get { return Singleton<BecomeAdPlugin>.Instance; }
    }

    /// <summary>Starts the plug-in for domain and answers what InitAdComplete reported, if anything.</summary>
    protected static bool? InitAd(string domain)
    {
        bool? result = null;
        Action<bool> complete = flag => result = flag;
        BecomeAdPlugin.InitAdComplete += complete;
        Plugin.initAd(domain);
        Host.Run();
        BecomeAdPlugin.InitAdComplete -= complete;
        return result;
    }

    /// <summary>The printed lines that start with prefix, without it.</summary>
    protected string[] Lines(string prefix)
    {
        return Log.ToString().Split('\n').Where(line => line.StartsWith(prefix)).Select(line => line.Substring(prefix.Length)).ToArray();
    }
}
