/*
 * Scene controller that implements IGame. Awake creates and initializes the mode chosen in
 * GameData, Start wires up the config, ad, purchase and notification services, and every frame
 * forwards Update to the config and to the mode. The mode calls back through the IGame methods to
 * update the canvas, add stars and request ads. Stars from objectives, videos, purchases and
 * notifications all go through AddStar, which adds them to GameData. The NoAds flag gates every
 * banner, interstitial and custom-ad request made here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour, IGame
{
    private static GameController _instance;

    private CanvasController Canvas { get; set; }
    public BaseGameMode CurrentGameMode { get; set; }

    /// <summary>
    /// Assigned in Start, not Awake, so it is null for code that reads it before this object's
    /// Start has run.
    /// </summary>
    public static GameController Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Counts perfect shots in a row; any non-perfect shot resets it to 0.
    /// </summary>
    private int CountConsecutivePerfectShoot;

    private ISound SoundDelegate;


    private void Start()
    {
        GameConfig.Game.Start();

        GameConfig.Game.EnablePurchase(Parameters.InAppPurchasesList);

        GameConfig.Game.OnReceiveNotificationRewarded += OnReceiveNotificationRewarded_event;
        GameConfig.Game.OnReceiveNotificationRateUs += OnReceiveNotificationRateUs_event;

        SetFirebaseDefaultValues();


        _instance = this;
        GetComponentInParent<EventClickController>().SetGameDelegate(this);
        AdsManager.Build.OnRewardGrantedEvent += OnRewardGranted;
        AdsManager.Build.RequestBanner(!GameData.Instance.NoAds);

        Purchaser.Build.OnLoading += OnLoadingPurchase;
        Purchaser.Build.OnRestorePurchase += OnRestorePurchase;
        Purchaser.Build.OnProcessPurchase += OnProcessPurchase;

        // Custom ads are requested only when either mode's total score is above 10 and no-ads has
        // not been bought.
        if (GameData.Instance.TotalScoreEndless > 10 || GameData.Instance.TotalScoreTimeChallenge > 10)
        {
            if (!GameData.Instance.NoAds)
                AdsManager.Build.RequestCustomAds();
        }
    }

    private void Awake()
    {
        Canvas = GetComponentInParent<CanvasController>();
        Canvas.SetDelegate(this);
        Time.timeScale = Parameters.TimeScale;
        CountConsecutivePerfectShoot = 0;
        // Init follows right away so the ball pool and the objective exist before the first
        // Update.
        switch (GameData.Instance.CurrentMode)
        {
            case GameMode.Endless:
                CurrentGameMode = new EndlessMode(this);
                break;
            case GameMode.TimeChallenge:

                CurrentGameMode = new TimeChallengeMode(this);
                break;
        }

        CurrentGameMode.Init();
        // Swipes from the first SwipeManager found in the scene reach the mode through
        // OnSwipeDetected.
        FindObjectOfType<SwipeManager>().OnSwipeEvent += OnSwipeDetected;
        SetMute(GameData.Instance.IsMute);
    }

    private void Update()
    {
        GameConfig.Game.Update();
        CurrentGameMode.Update();
    }

    public void OnReceiveNotificationRewarded_event(System.Object sender, EventArgs arg)
    {
        // The sender carries the star count as a boxed int.
        AddStar((int) sender);
    }

    public void OnReceiveNotificationRateUs_event(System.Object sender, EventArgs arg)
    {
        // Only the third callback records a choice; the other two do nothing.
        MessageManager.Build.ShowRate(() => { }, () => { }, () => { GameData.Instance.NotShowRateUs = true; });
    }

    private void SetFirebaseDefaultValues()
    {
        var defaults = new Dictionary<string, object>();
        // Each remote key gets the string "10" as its local default.
        defaults.Add(Parameters.GameoversBeforeAdsKey, "10");
        defaults.Add(Parameters.MinScoreToaddGameoverAdsKey, "10");
        defaults.Add(Parameters.LevelForRateUsKey, "10");

        GameConfig.Game.AddFirebaseDefaultValues(defaults);
    }

    public void SetSoundDelegate(ISound soundDelegate)
    {
        SoundDelegate = soundDelegate;
    }

    private void OnSwipeDetected(object sender, EventArgs e)
    {
        // The sender holds the swipe start at index 0 and the end at index 1. Only the horizontal
        // change is passed on, so a swipe from (1, 2) to (3.5, 0) gives 2.5.
        var values = (Vector2[]) sender;

        CurrentGameMode.OnSwipe(values[0], values[1].x - values[0].x);
    }

    private void OnRewardGranted(object sender, EventArgs e)
    {
        // Only a completed video grants Parameters.StarsForVideo; a failed or canceled video gives
        // nothing.
        switch ((AdsManager.RewardState) sender)
        {
            case AdsManager.RewardState.Correct:
                Canvas.RewardStars(Parameters.StarsForVideo);
                break;
            case AdsManager.RewardState.Fail:
                break;
            case AdsManager.RewardState.Canceled:
                break;
        }
    }

    private void OnLoadingPurchase(object sender, EventArgs e)
    {
        Loading((bool) sender);
    }

    private void OnRestorePurchase(object sender, EventArgs e)
    {
        NotifyRestorePurchase();
    }

    private void OnProcessPurchase(object sender, EventArgs e)
    {
        var inAppPurchases = (InAppPurchases) sender;
        Debug.Log("GameLog - Purchase " + inAppPurchases.Id);
        // Entry 3 of InAppPurchasesList is the no-ads product: it sets NoAds and requests no
        // banner. Any other product adds its PurchaseAmount as stars.
        if (inAppPurchases.Id == Parameters.InAppPurchasesList[3].Id)
        {
            Debug.Log("GameLog - Buy NoAds");
            GameData.Instance.NoAds = true;
            AdsManager.Build.RequestBanner(false);
        }
        else
        {
            AddStar((int) inAppPurchases.PurchaseAmount);
        }
    }

    /// <summary>
    /// Needs a current objective, because the canvas animates the star from its transform. Roulette
    /// stars also count toward an interstitial: when the counter reaches
    /// ConsecutiveRouletteItemStarsForShowVideo it restarts at 0.
    /// </summary>
    public void AddStar(int stars, bool fromObjetive = false, bool fromRoulette = false)
    {
        SoundDelegate.PlayStarSound();

        GameData.Instance.Stars += stars;

        Canvas.AddStar(CurrentGameMode.CurrentObjetive.transform, fromObjetive);

        if (fromRoulette)
        {
            GameData.CurrentRouletteItemStarConsecutives++;
            if (GameData.CurrentRouletteItemStarConsecutives >= Parameters.ConsecutiveRouletteItemStarsForShowVideo)
            {
                GameData.CurrentRouletteItemStarConsecutives = 0;
                RequestInterstitial();
            }
        }
    }

    public void GameOver()
    {
        CurrentGameMode.GameOver();
        // After the mode's game over, the banner is requested again unless no-ads was bought.
        AdsManager.Build.RequestBanner(!GameData.Instance.NoAds);
    }

    public void HideResults()
    {
        Canvas.CloseResultPanel();
    }

    public void Init()
    {
        Canvas.Init();
    }

    public void PauseGame()
    {
        CurrentGameMode.PauseGame();
    }

    public void RequestCurrency()
    {
        Canvas.FreeStarsVideo();
        // The reward for this video arrives later through OnRewardGranted.
        AdsManager.Build.RequestCurrency();
    }

    public void RequestInterstitial()
    {
        if (!GameData.Instance.NoAds)
            AdsManager.Build.RequestInterstitial();
    }

    public void SetCurrentGame(GameMode mode)
    {
        // The old mode's objectives are cleared before it is replaced. A mode with no case here
        // leaves the current mode in place, and that mode is then initialized and restarted.
        ClearGame();
        switch (mode)
        {
            case GameMode.TimeChallenge:

                CurrentGameMode = new TimeChallengeMode(this);
                break;
            case GameMode.Endless:
                CurrentGameMode = new EndlessMode(this);
                break;
        }

        CurrentGameMode.Init();
        CurrentGameMode.StartGame();
    }

    public void SetMute(bool mute)
    {
        // AudioListener.volume is global, so muting silences every source; the setting is saved in
        // GameData.
        AudioListener.volume = mute ? 0 : 1;
        GameData.Instance.IsMute = mute;
    }

    public void ShowResults(int latestPoints, int bestScore, int level, GameMode mode)
    {
        Canvas.OpenResultPanel(latestPoints, bestScore, level, mode);
    }

    public void StartGame()
    {
        CurrentGameMode.StartGame();
    }

    /// <summary>
    /// The remainder is taken from the score before the points from this hit are counted, because
    /// the mode updates LatestScore only after this call returns. For example, with
    /// RandomNumberForStars 7 and LatestScore 15 the remainder is 1, so only a perfect shot earns
    /// the bonus star.
    /// </summary>
    public void AddPoints(int points, bool perfectShoot)
    {
        var mod = CurrentGameMode.LatestScore % CurrentGameMode.RandomNumberForStars;


        if (perfectShoot)
        {
            // A perfect shot can add two stars in one call: one for completing a streak of
            // ConsecutivePerfectShootsForOneStar and one for a remainder of 0 or 1.
            CountConsecutivePerfectShoot++;
            if (CountConsecutivePerfectShoot >= Parameters.ConsecutivePerfectShootsForOneStar)
            {
                AddStar(1, true);
                CountConsecutivePerfectShoot = 0;
            }


            if (mod == 0 || mod == 1)
            {
                AddStar(1, true);
            }
        }
        else
        {
            // A non-perfect shot breaks the streak and earns a star only on remainder 0, for
            // example LatestScore 14 with RandomNumberForStars 7.
            CountConsecutivePerfectShoot = 0;
            if (mod == 0)
            {
                AddStar(1, true);
            }
        }

        Canvas.PointAnimation(points);
    }

    public void ContinueGame()
    {
        CurrentGameMode.ContinueGame();
    }

    public void ClearGame()
    {
        CurrentGameMode.ClearGame();
    }

    public void PlayGame()
    {
        // Replays the current mode without creating a new one: clear it, run Init for a fresh pool
        // and objective, then StartGame.
        CurrentGameMode.ClearGame();
        CurrentGameMode.Init();
        CurrentGameMode.StartGame();
    }

    public void UpdateCurrentPoints(int points)
    {
        Canvas.UpdatePoints(points);
    }

    public void Purchase(InAppPurchases consumable)
    {
        Purchaser.Build.Buy(consumable);
    }

    public void RestorePurchase()
    {
        Purchaser.Build.RestorePurchases();
    }

    public void NotifyRestorePurchase()
    {
        // Restoring can also clear NoAds when the no-ads product is not reported as purchased, and
        // in that case the banner is requested again.
        GameData.Instance.NoAds = Purchaser.Build.IsPurchase(Parameters.InAppPurchasesList[3]);


        AdsManager.Build.RequestBanner(!GameData.Instance.NoAds);
    }

    public void OnDestroyBall()
    {
        CurrentGameMode.OnDestroyBall();
    }

    public void StarsForNewLevel()
    {
        Canvas.StarsForNewLevel();
        // Goes through AddStar, so the star sound plays and the animation starts from the
        // objective.
        AddStar(Parameters.StarsForLevel);
    }

    public void Loading(bool load)
    {
        // The Android indicator style is set on every call, before the indicator is started or
        // stopped.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);

        if (load)
        {
            Handheld.StartActivityIndicator();
        }
        else
        {
            Handheld.StopActivityIndicator();
        }
    }

    public void RequestRateUs(int level)
    {
        if (!GameData.Instance.NotShowRateUs)
        {
            // IntentsRateUs 0 means no threshold has been set yet, so the first call only sets
            // one. With LevelForRateUs 10, level 23 gives 23 / 10 + 1 = 3, so the prompt waits for
            // level 30. The second option raises the count to 4 (level 40); the other options stop
            // all prompts.
            if (GameData.Instance.IntentsRateUs != 0)
            {
                if (level >= Parameters.LevelForRateUs * GameData.Instance.IntentsRateUs)
                {
                    MessageManager.Build.ShowRate(() => { GameData.Instance.NotShowRateUs = true; },
                                                  () => { GameData.Instance.IntentsRateUs++; },
                                                  () => { GameData.Instance.NotShowRateUs = true; });
                }
            }
            else
            {
                GameData.Instance.IntentsRateUs = level >= 1 ? level / Parameters.LevelForRateUs + 1 : 1;
            }
        }
    }
}
