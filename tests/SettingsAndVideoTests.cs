/*
 * Checks that the Android and iOS settings singletons take values from an asset set up with Asset,
 * fall back to defaults once Resources is deleted, and that ShowVideo logs one network's video and
 * raises the finished event.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsAndVideoTests : SceneTest
{
    [Fact]
    public void AndroidSettingsComeFromTheAssetOrElseTheDefaults()
    {
        Asset("BecomeAOSSettings", "{\"VideoVungleAPI\":true,\"VideoVungleAppID\":\"app\"}");
        Assert.Equal((true, "app"), (BecomeSettings.Instance.VideoVungleAPI, BecomeSettings.Instance.VideoVungleAppID));
        // The load message must appear exactly once across both Instance reads.
        Assert.Single(Lines("BecomeAOSSettings Resources Loaded!!"));

        Reset(typeof(BecomeAOSSettings), "instance");
        // With no asset left after the reset, defaults are expected.
        System.IO.Directory.Delete("Resources", true);
        Assert.Equal((false, "App ID를 입력하세요."), (BecomeAOSSettings.Instance.VideoVungleAPI, BecomeAOSSettings.Instance.VideoVungleAppID));
    }

    [Fact]
    public void IOSSettingsComeFromTheAssetOrElseTheDefaults()
    {
        Asset("BecomeIOSSettings", "{\"URLSchemes\":\"become\",\"BannerAdmobAPI\":true}");
        Reset(typeof(BecomeIOSSettings), "instance");
        Assert.Equal(("become", true), (BecomeIOSSettings.Instance.URLSchemes, BecomeIOSSettings.Instance.BannerAdmobAPI));

        Reset(typeof(BecomeIOSSettings), "instance");
        System.IO.Directory.Delete("Resources", true);
        Assert.Equal((null, false), (BecomeIOSSettings.Instance.URLSchemes, BecomeIOSSettings.Instance.BannerAdmobAPI));
    }

    /// <summary>
    /// The first case switches on both networks but expects only the Unity Ads line.
    /// </summary>
    [Theory]
    [InlineData("{\"VideoUnityAdsAPI\":true,\"VideoUnityAdsKey\":\"game\",\"VideoVungleAPI\":true,\"VideoVungleAppID\":\"app\"}", "Unity Ads video shown : game")]
    [InlineData("{\"VideoVungleAPI\":true,\"VideoVungleAppID\":\"app\"}", "Vungle video shown : app")]
    [InlineData("{}", null)]
    public void ShowVideoPlaysTheFirstNetworkSwitchedOnToItsEnd(string settings, string shown)
    {
        Asset("BecomeAOSSettings", settings);
        new GameObject("video").AddComponent<BecomeVideoAds>();
        Host.Run();
        int finished = 0;
        Action onFinished = () => finished++;
        // The event is static, so the handler is removed right after ShowVideo to keep it out of
        // later tests.
        BecomeVideoAds.BecomeVideoAdsFinished += onFinished;
        BecomeVideoAds.Instance.ShowVideo();
        BecomeVideoAds.BecomeVideoAdsFinished -= onFinished;

        Assert.Equal(shown == null ? new string[0] : new[] { shown }, Lines("").Where(line => line.Contains("video shown")));
        // The event must have fired by the time ShowVideo returns.
        Assert.Equal(shown == null ? 0 : 1, finished);
    }
}
