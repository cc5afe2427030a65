/*
 * Tests the ad plug-in from outside. Each test drives the BecomeAdPlugin singleton, either
 * directly or through the sample scene's buttons and Host.Run. Most tests then compare the lines
 * the ad library printed, picked out by prefix with Lines. The expected startLibrary lines and
 * server values show that DOMAIN_7DAY starts code A00001 and DOMAIN_QUIZ starts A00003.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

public class AdPluginTests : SceneTest
{
    [Fact]
    public void SampleSceneStartsTheLibraryAsksPermissionAndGetsServerData()
    {
        new GameObject("BecomeAdSample").AddComponent<BecomeAdSample>();
        Host.Run();
        // The first Run starts the scene; this one presses its getCPMData button, whose answer is
        // expected as the printed line "aaa : cpm".
        Host.Run("getCPMData");

        // The order is part of the expectation: start, then permission, then banner set-up. The
        // keys are empty because SceneTest deletes Resources, so no settings asset exists.
        Assert.Equal(new[] { "startLibrary : A00001 KO", "permission asked, and accepted", "banner set up (cauly: , admob: )" }, Lines("BecomeAdLibrary "));
        Assert.Equal(new[] { "True" }, Lines("initAdComplete : "));
        Assert.Equal(new[] { "cpm" }, Lines("aaa : "));
        Assert.True(Plugin.checkPermission());
    }

    [Fact]
    public void InitAdSetsUpTheBannerWithTheKeysWhoseApiIsOn()
    {
        // Only BannerAdmobAPI is on, so the expected set-up line carries the admob key and an
        // empty cauly key; a key reaches the library only when its API flag is true.
        Asset("BecomeAOSSettings", "{\"BannerAdmobAPI\":true,\"BannerAdmobKey\":\"admob-key\",\"BannerCaulyKey\":\"cauly-key\"}");

        Assert.True(InitAd(BecomeAdPlugin.DOMAIN_7DAY));
        Assert.Equal(new[] { "set up (cauly: , admob: admob-key)" }, Lines("BecomeAdLibrary banner "));
    }

    [Fact]
    public void InitAdFailsAfterThreeAttemptsForADomainTheServerDoesNotServe()
    {
        // A00003 has no lines in ad-server.txt, so the stub's startLibrary finds no "A00003." line
        // and getInitLibrary answers 2. The plug-in is expected to try three times and then report
        // false.
        Assert.False(InitAd(BecomeAdPlugin.DOMAIN_QUIZ));
        Assert.Equal(3, Lines("BecomeAdLibrary startLibrary : A00003").Length);
        Assert.False(Plugin.isUseBecomeAd());
    }

    [Fact]
    public void GettersAnswerFallbacksBeforeStartAndTheServersValuesAfter()
    {
        // Before any start, the expected fallbacks are "", "1", 2 and "". After start, the server
        // gives cpm, 3 and 30, but getAppCode stays "" because the key "A00001.getAppCode="
        // matches no line; A00002's line belongs to another domain.
        Assert.Equal(("", "1", 2L, ""), (Plugin.getCPMData(), Plugin.getAppVersion(), Plugin.getCPMTimer(), Plugin.getAppCode()));

        InitAd(BecomeAdPlugin.DOMAIN_7DAY);

        Assert.Equal(("cpm", "3", 30L, ""), (Plugin.getCPMData(), Plugin.getAppVersion(), Plugin.getCPMTimer(), Plugin.getAppCode()));
    }

    [Fact]
    public void BannersShowOnlyWhenOnStartedAndAfterAClosedFrontAd()
    {
        // The expected list has one main, one game and one hidden line after set-up. So the calls
        // made before initAd, with a false first argument, with a true second argument or after
        // ShowBanner is cleared must show nothing.
        Plugin.showBannerMain(true, false);
        InitAd(BecomeAdPlugin.DOMAIN_7DAY);
        Plugin.showBannerMain(false, false);
        Plugin.showBannerInGame(true, true);
        Plugin.showBannerMain(true, false);
        Plugin.showBannerInGame(true, false);
        Plugin.hideBanner();
        Plugin.ShowBanner = false;
        Plugin.showBannerMain(true, false);
        Plugin.hideBanner();

        // Split(" (")[0] cuts off the key tail, so "shown in main (cauly: , admob: )" becomes
        // "shown in main".
        Assert.Equal(new[] { "set up", "shown in main", "shown in game", "hidden" }, Lines("BecomeAdLibrary banner ").Select(line => line.Split(" (")[0]));
    }

    [Fact]
    public void AdFreeIsKeptInPlayerPrefsHidesTheBannerAndStopsNewOnes()
    {
        InitAd(BecomeAdPlugin.DOMAIN_7DAY);
        Plugin.showBannerMain(true, false);
        Plugin.setAdFree();
        Plugin.showBannerInGame(true, false);

        Assert.True(Plugin.getAdFree());
        // The PlayerPrefs stub rewrites its file on each SetInt, so the flag can be read from disk
        // straight away as key=value.
        Assert.Contains("BecomeAd_Free=1", File.ReadAllLines("PlayerPrefs.txt"));
        Assert.Equal(new[] { "set up", "shown in main", "hidden" }, Lines("BecomeAdLibrary banner ").Select(line => line.Split(" (")[0]));

        // Only the value 1 is expected to mean ad-free; storing 2 makes getAdFree false.
        PlayerPrefs.SetInt("BecomeAd_Free", 2);
        Assert.False(Plugin.getAdFree());
    }

    [Fact]
    public void NotificationInstallReportAndEndReachTheLibrary()
    {
        // Called before initAd, this is expected to print nothing, since only one appInstallReady
        // line appears and it comes after the notification lines.
        Plugin.appInstallReady("A00002", "com.become.a21g", "cpm");
        InitAd(BecomeAdPlugin.DOMAIN_7DAY);
        Plugin.showNotificationWithDownload("21G", 40, 100);
        Plugin.hideNotificationWithDownload();
        Plugin.appInstallReady("A00002", "com.become.a21g", "cpm");
        Plugin.endLibrary();

        // [2..] drops the first two library lines, which InitAd prints.
        Assert.Equal(new[] { "notification : 21G 40/100", "notification hidden", "appInstallReady : A00002 com.become.a21g cpm", "ended" }, Lines("BecomeAdLibrary ")[2..]);
    }

    [Theory]
    [InlineData("ja-JP", "JA")]
    [InlineData("zh-TW", "ZH-CHT")]
    [InlineData("zh-CN", "ZH-CHS")]
    [InlineData("en-US", "EN")]
    [InlineData("fr-FR", "KO")]
    public void LanguageCodeFollowsThePhonesLanguage(string culture, string code)
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        // The culture is put back in finally, because it is process-wide and the tests run one
        // after another in the same process.
        try { Assert.Equal(code, Plugin.GetLanguageCode()); }
        finally { CultureInfo.CurrentUICulture = before; }
    }

    [Fact]
    public void DpToPixelFollowsTheScreenDensity()
    {
        // The expected values fit px = dp × dpi / 160 at the stub's fixed 320 dpi: 25 dp gives 50
        // px, and the default call gives 100.
        Assert.Equal((100, 50), (Plugin.dpToPixel(), Plugin.dpToPixel(25)));
    }
}
