/*
 * Checks the ads layer by driving it and comparing the calls recorded on the current Android
 * activity. Every test loads MainMenu first and then uses AdsManager in one of two ways: by host
 * call commands, or directly through AdsManager.Instance and its ads field. The tests cover the
 * order of native calls behind the menu ad buttons, the retry delays after a failed load, and
 * which delivered event runs each show callback.
 */
using System.Linq;
using BelteLio.Ads;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>
    /// Gives the recorded Load call counts in the fixed order banner, interstitial, video, full
    /// video, so a result such as {1, 2, 2, 2} reads per ad type.
    /// </summary>
    static int[] Loads()
    {
        return new[] { "Banner", "Interstitial", "Video", "FullVideo" }
            .Select(ad => AndroidActivity.Current.Calls.Count(c => c.Method == "Load" + ad)).ToArray();
    }

    [Fact]
    public void AdButtonsReachTheActivityButNoUnloadedAdIsShownAndQuitEndsTheHost()
    {
        Run("load MainMenu");
        foreach (string ad in new[] { "Banner", "Interstitial", "Video", "FullVideo" })
        {
            foreach (string step in new[] { "Create", "Load", "Show", "Close" })
            {
                Run("call AdsManager AdsManager." + step + ad);
            }
        }
        Run("call AdsManager AdsManager.ExitGame");
        // Distinct keeps first-seen order, so both the order and the set of names are checked.
        // Interstitial, video and full video record an Is...Loaded query where the banner records
        // Show, so none of them reaches a Show call. CreatePay and GetOrderDetail are expected
        // before any ad call.
        Assert.Equal(new[] { "CreatePay", "GetOrderDetail", "CreateBanner", "LoadBanner", "ShowBanner", "CloseBanner",
            "CreateInterstitial", "LoadInterstitial", "IsInterstitialLoaded", "CloseInterstitial",
            "CreateVideo", "LoadVideo", "IsVideoLoaded", "CloseVideo",
            "CreateFullVideo", "LoadFullVideo", "IsFullVideoLoaded", "CloseFullVideo", "exitGame" },
            AndroidActivity.Current.Calls.Select(c => c.Method).Distinct());

        Assert.False(Application.isQuitting);
        Run("call AdsManager AdsManager.QuitApplication");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void FailedLoadIsAskedAgainAfterOneSecondForTheBannerAndATenthForTheOthers()
    {
        Run("load MainMenu");
        AdsManager ads = AdsManager.Instance;
        ads.CreateBanner();
        ads.CreateInterstitial();
        ads.CreateVideo();
        ads.CreateFullVideo();
        ads.LoadBanner();
        ads.LoadInterstitial();
        ads.LoadVideo();
        ads.LoadFullVideo();
        // Timeline: at 0.05 s each load has been asked once. At 0.15 s the three non-banner loads
        // have been asked again. The banner's second request arrives between 1.0 s and 1.1 s.
        Run("wait 0.05");
        Assert.Equal(new[] { 1, 1, 1, 1 }, Loads());
        Run("wait 0.1");
        Assert.Equal(new[] { 1, 2, 2, 2 }, Loads());
        Run("wait 0.85");
        Assert.Equal(1, Loads()[0]);
        Run("wait 0.1");
        Assert.Equal(2, Loads()[0]);
    }

    [Fact]
    public void ShownAdRunsItsCallbackOnlyWhenItsOwnEventArrives()
    {
        Run("load MainMenu");
        BaseAds ads = Get<BaseAds>("AdsManager", "AdsManager.ads");
        int rewarded = 0;
        int refused = 0;
        int interstitial = 0;
        int fullVideo = 0;
        ads.CreateInterstitial();
        ads.CreateVideo();
        ads.CreateFullVideo();
        ads.ShowInterstitial(() => interstitial++);
        ads.ShowVideo(() => rewarded++, () => refused++);
        ads.ShowFullVideo(() => fullVideo++);
        // These statuses don't match what the shown ads wait for, so even 0.1 s later no callback
        // has run.
        AndroidActivity.Current.Deliver("Interstitial", "Interstitial", "CLOSE", "");
        AndroidActivity.Current.Deliver("Video", "Video", "FINISHED", "");
        AndroidActivity.Current.Deliver("FullVideo", "FullVideo", "Sucess", "");
        Run("wait 0.1");
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { interstitial, rewarded, refused, fullVideo });

        // Here the interstitial and full video complete on FINISHED and the video rewards on
        // Sucess, so each of those counts 1. The refusal callback stays at 0.
        AndroidActivity.Current.Deliver("Interstitial", "Interstitial", "FINISHED", "");
        AndroidActivity.Current.Deliver("Video", "Video", "Sucess", "");
        AndroidActivity.Current.Deliver("FullVideo", "FullVideo", "FINISHED", "");
        Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { interstitial, rewarded, refused, fullVideo });
    }
}
