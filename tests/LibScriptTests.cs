/*
 * Tests LibScript against the 21G ad library stub: it is expected to initialise once with the stub
 * screen size, and to ask for a front ad only when the Become library started. iconAdView is
 * expected to show and hide the icon ad.
 */
using System;
using UnityEngine;
using Xunit;

public class LibScriptTests : SceneTest
{
    [Theory]
    [InlineData("ad-server.txt", true)]
    [InlineData("no-server.txt", false)]
    public void LibScriptAsksForAFrontAdOnlyAfterASuccessfulStart(string server, bool frontAd)
    {
        // No-server.txt is never written, so the stub finds no file, its server list is empty and
        // getInitLibrary answers 2.
        Environment.SetEnvironmentVariable("BECOME_AD_SERVER", server);
        new GameObject("LibScript").AddComponent<LibScript>();
        Host.Run();
        // The variable is reset because it is process-wide and SceneTest's static constructor sets
        // it only once.
        Environment.SetEnvironmentVariable("BECOME_AD_SERVER", "ad-server.txt");

        Assert.Single(Lines("BC21ADLib Init : _21G portrait 720x1280 ChineseTraditional"));
        Assert.Equal(frontAd ? new[] { "shown", "closed" } : new string[0], Lines("BC21ADLib front ad "));
    }

    [Fact]
    public void IconAdViewShowsAndHidesTheIconAd()
    {
        LibScript script = new GameObject("LibScript").AddComponent<LibScript>();
        script.iconAdView(true);
        script.iconAdView(false);

        Assert.Equal(new[] { "shown", "hidden" }, Lines("BC21ADLib icon ad "));
    }
}
