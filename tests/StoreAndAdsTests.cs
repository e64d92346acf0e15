/*
 * Exercises the store, ads, custom ad, push popups, rate-us prompt and test scene by driving the
 * game through Run commands and checking the text the game printed, which Run returns and Printed
 * gathers across every start. StoreController.Pays decides whether store purchases succeed.
 * RemoteConfig is always called before a Start, and only the following start reads it.
 * StartWithSave and the scripted games ScoredGame and MissedGame let tests replay whole games or
 * restart on a changed save.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Purchases, restore, ads, the custom ad, push messages, rate-us and the test scene, run from the
/// start.
/// </summary>
public class StoreAndAdsTests : GameTest
{
    /// <summary>
    /// The same swipe throws the ball in every scripted game; ScoredGame adds a hit after it, while
    /// MissedGame only waits for the game to end, so tests can compare a game that scores with one
    /// that does not.
    /// </summary>
    private const string Shot = "swipe 0 -4.2 0.3 -3";
    private static readonly string[] ScoredGame = { Shot, "hit 0.5", Shot, "wait 2" };
    private static readonly string[] MissedGame = { Shot, "wait 2" };

    /// <summary>
    /// Starts once, lets the test change the save, then starts again on that save and gives what
    /// that start printed.
    /// </summary>
    private string StartWithSave(Action<GameData> change)
    {
        Start();
        change(GameData.Instance);
        // Printed keeps growing across starts, so its length before the second Start marks where
        // that start's output begins.
        var before = Printed.Length;
        Start();
        return Printed.Substring(before);
    }

    /// <summary>
    /// A 1x1 PNG in the save folder and a remote config that turns the custom ad on with it.
    /// </summary>
    private void CustomAdConfig()
    {
        var image = Path.Combine(SaveFolder, "ad.png");
        // The bytes go into the save folder so that the remote config can point at a local file;
        // the custom-ad tests later check that the loaded sprite is 1 pixel wide.
        File.WriteAllBytes(image, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
        // AbsoluteUri turns the path into a file URI for the image url, and the package name
        // becomes the market link that tapping the ad opens.
        RemoteConfig("{\"custom_ads_active\": true, \"custom_ads_imageurl\": \"" + new Uri(image).AbsoluteUri + "\", \"custom_ads_android_packagename\": \"com.example.app\"}");
    }

    [Fact]
    public void BuyOptionsAskTheStoreAndPaidOnesGiveStarsOrNoAds()
    {
        Start();
        // With Pays still false, the store declines: the indicator turns on right after the
        // purchase starts and off at the end, and the stars stay at the starting 100.
        var unpaid = Run("click OnClickBuyStars", "click OnClickBuyOption1", "wait 0.1");
        Assert.Contains("[store] purchase started: com.melvotix.kys.wallballshot.300stars\n[loading indicator on]", unpaid);
        Assert.Contains("[store] purchase declined", unpaid);
        Assert.EndsWith("[loading indicator off]\n", unpaid);
        Assert.Equal(100, GameData.Instance.Stars);

        StoreController.Pays = true;
        // Each wait 0.1 lets one purchase finish before the next click; without the waits only one
        // pays, as the in-progress test shows.
        Run("click OnClickBuyOption1", "wait 0.1", "click OnClickBuyOption2", "wait 0.1", "click OnClickBuyOption3", "wait 0.1");
        Assert.Equal(100 + 300 + 700 + 1500, GameData.Instance.Stars);
        var noAds = Run("click OnClickBuyOption4", "wait 0.1");
        Assert.True(GameData.Instance.NoAds);
        Assert.Contains("[ads] banner gone", noAds);
        // No Ads removes the banner but leaves the 2600 stars untouched.
        Assert.Equal(2600, GameData.Instance.Stars);
        var before = Printed.Length;
        // Even with NoAds set, RequestBanner(true) still prints a shown banner.
        AdsManager.Build.RequestBanner(true);
        Assert.Contains("[ads] banner shown", Printed.Substring(before));
    }

    /// <summary>
    /// A save with NoAds but no receipt gets its ads back; a paid No Ads survives a restore.
    /// </summary>
    [Fact]
    public void RestoreFollowsTheNoAdsReceipt()
    {
        // The save claims NoAds without a purchase, so the start shows no banner; the restore
        // fails on Android, which clears NoAds and brings the banner back.
        Assert.DoesNotContain("[ads] banner shown", StartWithSave(data => data.NoAds = true));
        var restored = Run("click OnClickRestorePurchase");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", restored);
        Assert.False(GameData.Instance.NoAds);
        Assert.Contains("[ads] banner shown", restored);

        StoreController.Pays = true;
        Run("click OnClickBuyOption4", "wait 0.1");
        // After a paid No Ads, the restore keeps NoAds and shows no banner.
        restored = Run("click OnClickRestorePurchase", "wait 0.1");
        Assert.True(GameData.Instance.NoAds);
        Assert.DoesNotContain("[ads] banner shown", restored);
    }

    /// <summary>
    /// Two paid purchases answered in one frame: the second comes with no purchase in progress.
    /// </summary>
    [Fact]
    public void OnlyAPurchaseInProgressPaysAndTheIndicatorGoesOff()
    {
        Start();
        StoreController.Pays = true;
        // Both clicks start a purchase, so the indicator turns on twice, but only one passes: 100
        // + 300 = 400, so the first option is the one that pays.
        var paid = Run("click OnClickBuyOption1", "click OnClickBuyOption2", "wait 0.1");
        Assert.Equal(400, GameData.Instance.Stars);
        Assert.Equal(1, Count(paid, "ProcessPurchase: PASS"));
        Assert.Equal(2, Count(paid, "[loading indicator on]"));
        Assert.EndsWith("[loading indicator off]\n", paid);
    }

    [Fact]
    public void FreeStarsVideoGives20StarsAndDisablesTheButtonFor35Seconds()
    {
        Start();
        // The reward lands between 1 and 1.1 seconds after the click. At 12.3 seconds the button
        // is still disabled; at 12.6 it works again.
        Assert.Contains("[ads] rewarded video shown", Run("click OnClickFreeStars"));
        Assert.Contains("OnClickFreeStars is disabled", Run("wait 1", "click OnClickFreeStars"));
        Assert.Equal(100, GameData.Instance.Stars);
        Run("wait 0.1");
        Assert.Equal(120, GameData.Instance.Stars);
        Assert.Contains("OnClickFreeStars is disabled", Run("wait 11.2", "click OnClickFreeStars"));
        Assert.Contains("[ads] rewarded video shown", Run("wait 0.3", "click OnClickFreeStars"));
    }

    [Fact]
    public void OnlyAVideoWatchedToItsEndGivesStars()
    {
        Start();
        // Fail and Canceled grant nothing even after waiting; only Correct adds the 20 stars.
        AdsManager.Build.OnRewardGrantedEvent(AdsManager.RewardState.Fail, EventArgs.Empty);
        AdsManager.Build.OnRewardGrantedEvent(AdsManager.RewardState.Canceled, EventArgs.Empty);
        Run("wait 2");
        Assert.Equal(100, GameData.Instance.Stars);
        AdsManager.Build.OnRewardGrantedEvent(AdsManager.RewardState.Correct, EventArgs.Empty);
        Run("wait 2");
        Assert.Equal(120, GameData.Instance.Stars);
    }

    /// <summary>
    /// A game below the minimum score does not count; with NoAds none shows.
    /// </summary>
    [Fact]
    public void InterstitialEverySecondScoredGameOver()
    {
        // With 2 game overs needed and a minimum score of 1, the first scored game counts 1 and
        // the missed game is not counted. The next scored game makes 2 and shows the ad; the one
        // after starts the count again.
        RemoteConfig("{\"gameovers_before_ads\": 2, \"min_score_toadd_gameover_ads\": 1}");
        Start();
        Assert.DoesNotContain("[ads] interstitial shown", Run(ScoredGame) + Run(MissedGame));
        Assert.Equal(1, Count(Run(ScoredGame), "[ads] interstitial shown"));
        Assert.DoesNotContain("[ads] interstitial shown", Run(ScoredGame));

        // NoAds stops the interstitial even after three scored games, which would reach the count.
        GameData.Instance.NoAds = true;
        Assert.DoesNotContain("[ads] interstitial shown", Run(ScoredGame) + Run(ScoredGame) + Run(ScoredGame));
    }

    /// <summary>
    /// Every third star prize of the wheel shows an interstitial; other stars do not count.
    /// </summary>
    [Fact]
    public void RouletteStarPrizesShowAnInterstitialOnTheThird()
    {
        Start();
        var before = Printed.Length;
        // The third argument marks a wheel prize. The plain AddStar(50) is not counted, so the ad
        // appears on the 3rd and 6th wheel prizes.
        GameController.Instance.AddStar(200, false, true);
        GameController.Instance.AddStar(200, false, true);
        GameController.Instance.AddStar(50);
        Assert.Equal(0, Count(Printed.Substring(before), "[ads] interstitial shown"));
        GameController.Instance.AddStar(200, false, true);
        Assert.Equal(1, Count(Printed.Substring(before), "[ads] interstitial shown"));
        GameController.Instance.AddStar(200, false, true);
        GameController.Instance.AddStar(200, false, true);
        Assert.Equal(1, Count(Printed.Substring(before), "[ads] interstitial shown"));
        GameController.Instance.AddStar(200, false, true);
        Assert.Equal(2, Count(Printed.Substring(before), "[ads] interstitial shown"));
    }

    [Fact]
    public void NoBannerAtTheStartWithNoAds()
    {
        Assert.DoesNotContain("[ads] banner shown", StartWithSave(data => data.NoAds = true));
        // A game over on a NoAds save shows no banner either.
        Assert.DoesNotContain("[ads] banner shown", Run(MissedGame));
    }

    /// <summary>
    /// The save scored over 10: no custom ad with the defaults, then one from the remote config.
    /// </summary>
    [Fact]
    public void CustomAdShowsTheDownloadedImageAndOpensTheMarket()
    {
        // A total score of 11 passes the score check, so the absence of the ad comes from the
        // default config alone.
        StartWithSave(data => data.TotalScoreEndless = 11);
        Run("wait 0.1");
        Assert.DoesNotContain("CustomAdsActive TRUE", Printed);
        Assert.Null(GameObject.Find("ImageAd"));

        CustomAdConfig();
        // The config is read only at start, so a restart is needed before the ad loads.
        Start();
        Run("wait 0.1");
        Assert.Contains("GameLog - Finish Load Custom Ad", Printed);
        Assert.Equal(1, GameObject.Find("ImageAd").GetComponent<SpriteRenderer>().sprite.texture.width);
        Assert.Contains("[open url] market://details?id=com.example.app", Run("tap ImageAd"));
        // Closing removes both the ad image and its close button.
        Run("tap ButtonClose");
        Assert.Null(GameObject.Find("ImageAd"));
        Assert.Null(GameObject.Find("ButtonClose"));

        // NoAds suppresses the custom ad even with the config still on.
        GameData.Instance.NoAds = true;
        Start();
        Run("wait 0.1");
        Assert.Null(GameObject.Find("ImageAd"));
    }

    [Fact]
    public void PushMessagesGiveStarsAndAskForRating()
    {
        Start();
        // The popup announces 30 stars, but they are added only when Continue is pressed.
        Assert.Contains("[popup] CONGRATS!: You collected 30 stars! Enjoy!  [Continue]", Run("notify rewarded=30"));
        Run("answer Continue");
        Assert.Equal(130, GameData.Instance.Stars);

        Assert.Contains("[popup] Rate Us:", Run("notify rate=true"));
        // Answering Rate Us sets NotShowRateUs, after which no level, low or high, opens the popup
        // again.
        Run("answer Rate Us");
        Assert.True(GameData.Instance.NotShowRateUs);
        GameController.Instance.RequestRateUs(1);
        GameController.Instance.RequestRateUs(100);
        Assert.Null(MNPopup.Current);
    }

    /// <summary>
    /// With level_for_rate 1, a game over at level 0 seeds the steps, one reaching level 1 asks.
    /// </summary>
    [Fact]
    public void RateUsShowsWhenAGameOverReachesTheLevel()
    {
        RemoteConfig("{\"level_for_rate\": 1}");
        // A game over at level 0 sets IntentsRateUs to 1; a game that reaches level 1 opens the
        // prompt, and Later raises the count to 2.
        StartWithSave(data => data.TotalScoreEndless = 498);
        Assert.DoesNotContain("[popup] Rate Us", Run(MissedGame));
        Assert.Equal(1, GameData.Instance.IntentsRateUs);
        Assert.Contains("[popup] Rate Us", Run(ScoredGame));
        Run("answer Later");
        Assert.Equal(2, GameData.Instance.IntentsRateUs);
    }

    /// <summary>
    /// With the default level_for_rate 10: level 25 seeds 3 steps, so the prompt waits for 30.
    /// </summary>
    [Fact]
    public void RateUsStepsAndItsAnswers()
    {
        Start();
        var game = GameController.Instance;
        // The thresholds here are IntentsRateUs times 10. Level 25 sets 3, so 29 stays quiet and
        // 30 asks. Later makes it 4, so 39 stays quiet and 40 asks; dismiss makes it 5.
        game.RequestRateUs(25);
        game.RequestRateUs(29);
        Assert.Null(MNPopup.Current);
        game.RequestRateUs(30);
        Run("answer Later");
        Assert.Equal(4, GameData.Instance.IntentsRateUs);
        game.RequestRateUs(39);
        Assert.Null(MNPopup.Current);
        game.RequestRateUs(40);
        Run("answer dismiss");
        Assert.Equal(5, GameData.Instance.IntentsRateUs);

        foreach (var answer in new[] { "Rate Us", "No, Thanks" })
        {
            // NotShowRateUs is reset each round so that each answer is shown on its own to set it.
            GameData.Instance.NotShowRateUs = false;
            game.RequestRateUs(50);
            Run("answer " + answer);
            Assert.True(GameData.Instance.NotShowRateUs);
            game.RequestRateUs(100);
            Assert.Null(MNPopup.Current);
        }
    }

    [Fact]
    public void RemoteValuesOrTheGameDefaults()
    {
        Start();
        // Without a remote config, all three parameters default to 10.
        Assert.Equal(new[] { 10, 10, 10 }, new[] { Parameters.ConsecutiveGameOverForShowVideo, Parameters.MinScoreToAddGameOverAds, Parameters.LevelForRateUs });
        RemoteConfig("{\"gameovers_before_ads\": 2, \"min_score_toadd_gameover_ads\": 1, \"level_for_rate\": 3}");
        Start();
        Assert.Equal(new[] { 2, 1, 3 }, new[] { Parameters.ConsecutiveGameOverForShowVideo, Parameters.MinScoreToAddGameOverAds, Parameters.LevelForRateUs });
    }

    [Fact]
    public void TestSceneRunsEachFeature()
    {
        // The custom-ad config is written first so that ShowCustomAds has an image to load in the
        // test scene started by Start(true).
        CustomAdConfig();
        Start(true);
        Assert.Contains("[popup] Rate Us:", Run("click OnClickRate"));
        Assert.Contains("[popup] Test: You WON!  [Thanks]", Run("answer Later", "click OnClickMessakge"));
        // Thanks runs the popup's action, which prints Action; Continue on the reward push prints
        // WIN with the amount.
        Assert.EndsWith("Action\n", Run("answer Thanks"));
        Assert.Contains("[ads] banner shown", Run("click ShowBanner"));
        Assert.Contains("[ads] interstitial shown", Run("click ShowInterstitial"));
        Assert.Contains("[ads] rewarded video shown", Run("click ShowRewarded"));
        Assert.Null(GameObject.Find("ImageAd"));
        Assert.Contains("GameLog - Request Show Custom Ad True", Run("click ShowCustomAds"));
        Assert.NotNull(GameObject.Find("ImageAd"));
        Assert.EndsWith("WIN 5\n", Run("notify rewarded=5", "answer Continue"));
        // Pays is false here, so the test scene's purchase is declined.
        var bought = Run("click OnClickBuy", "wait 0.1");
        Assert.Contains("[store] purchase started: com.melvotix.com", bought);
        Assert.Contains("[store] purchase declined: com.melvotix.com", bought);
    }
}
