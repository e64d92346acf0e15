/*
 * Holds game-wide settings: three integers read from Firebase Remote Config on every access, the
 * key strings used for those reads, path prefixes for ball and objective prefabs and images,
 * gameplay tuning values, and a newly built list of in-app products. The fields are public static
 * and not readonly, so any caller can change them at runtime.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.RemoteConfig;
using Firebase.Messaging;
using Firebase.Analytics;
using UnityEngine.Purchasing;

public static class Parameters
{
    #region RemoteConfigFetch
    public static int ConsecutiveGameOverForShowVideo
    {
        get
        {
            // Each access queries Remote Config again rather than caching. int.Parse throws a
            // FormatException if the stored string is not a whole number, so a malformed remote
            // value surfaces as an exception here rather than as a default.
            string remoteConfigFetch = FirebaseRemoteConfig.GetValue(GameoversBeforeAdsKey).StringValue;
            return int.Parse(remoteConfigFetch);
        }
    }

    public static int MinScoreToAddGameOverAds
    {
        get
        {
            string remoteConfigFetch = FirebaseRemoteConfig.GetValue(MinScoreToaddGameoverAdsKey).StringValue;
            return int.Parse(remoteConfigFetch);
        }
    }

    public static int LevelForRateUs
    {
        get
        {
            string remoteConfigFetch = FirebaseRemoteConfig.GetValue(LevelForRateUsKey).StringValue;
            return int.Parse(remoteConfigFetch);
        }
    }

    #endregion

    #region KeyFirebaseRemoteConfig
    /// <summary>
    /// These strings must match the parameter names set up in Remote Config, since the getters
    /// above look values up by them.
    /// </summary>
    public static string GameoversBeforeAdsKey = "gameovers_before_ads";
    public static string MinScoreToaddGameoverAdsKey = "min_score_toadd_gameover_ads";
    public static string LevelForRateUsKey = "level_for_rate";
    #endregion

    #region Number of Data Saved
    public static int DataVersion = 1;
    #endregion

    #region Paths to load my prefabs and prefabs information
    /// <summary>
    /// Each prefix ends in an underscore or slash, so it is the start of a path rather than a
    /// complete one.
    /// </summary>
    public static string PrefabBallFolder = "Prefab/Balls/Simple/Ball_";
    public static string PrefabSpecialBallFolder = "Prefab/Balls/Special/SBall_";
    public static string ImageBallFolder = "Images/Balls/Simple/Ball_";
    public static string ImageSpecialBallFolder = "Images/Balls/Special/SBall_";
    public static string PrefabObjetiveFolder = "Prefab/Objetives/Simple/Objetive_";
    public static string PrefabSpecialObjetiveFolder = "Prefab/Objetives/Special/SObjetive_";
    public static string ImageObjetiveFolder = "Images/Objetives/Simple/Objetive_";
    public static string ImageSpecialObjetiveFolder = "Images/Objetives/Special/SObjetive_";
    public static string ButtonsImageFolder = "Images/Buttons/";
    public static string ButtonSoundName = "Button_37";
    public static string ButtonSoundMuteName = "Button_37_1";
    #endregion

    #region Gamelogic parameters
    public static float TimeForNextBall = 0.25f;
    public static float TimeToTimeChallenge = 20;
    public static float TimeScale = 2.8f;
    public static int ConsecutivePerfectShootsForOneStar = 3;
    public static int ConsecutiveRouletteItemStarsForShowVideo = 3;
    public static int PriceForSpin = 100;
    public static int PresentStars = 50;
    public static int HourForNextPresent = 24;
    public static int InitialStars = 100;
    public static int StarsForVideo = 20;
    public static int RouletteItemStars = 200;
    public static int PointsForLevel = 500;
    public static int StarsForLevel = 50;
    public static int MultiplierEndlessPointsForLevel = 2;
    #endregion

    #region Parameters to determine internet connection and othres connectivity states
    public static bool IsAdsTest = false;
    #endregion

    #region InApp Purchases
    /// <summary>
    /// The getter builds a new list on every access, so edits to a returned list are not kept and
    /// each call creates fresh InAppPurchases objects.
    /// </summary>
    public static List<InAppPurchases> InAppPurchasesList
    {
        get
        {
            List<InAppPurchases> inAppPurchasesDictionary = new List<InAppPurchases>();

            // The three consumable star packs carry a PurchaseAmount equal to the number in their
            // identifier, while the non-consumable no-ads product also carries 1500.
            inAppPurchasesDictionary.Add(new InAppPurchases("com.melvotix.kys.wallballshot.300stars", ProductType.Consumable) { PurchaseAmount = 300 });
            inAppPurchasesDictionary.Add(new InAppPurchases("com.melvotix.kys.wallballshot.700stars", ProductType.Consumable) { PurchaseAmount = 700 });
            inAppPurchasesDictionary.Add(new InAppPurchases("com.melvotix.kys.wallballshot.1500stars", ProductType.Consumable) { PurchaseAmount = 1500 });
            inAppPurchasesDictionary.Add(new InAppPurchases("com.melvotix.kys.wallballshot.noads", ProductType.NonConsumable) { PurchaseAmount = 1500 });

            return inAppPurchasesDictionary;
        }
    }
    #endregion

}
