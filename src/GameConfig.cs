/*
 * A lazily created singleton that starts the app's services in a fixed order: it loads Constants,
 * then AppsFlyer, remote config defaults and fetch, the analytics dependency check, messaging
 * handlers and ads. Start must run before the other methods, because the init steps read values
 * from Constants. Push messages are turned into game events: a "rewarded" amount shows a popup and
 * then raises OnReceiveNotificationRewarded with the int amount as sender, and a "rate" flag
 * raises OnReceiveNotificationRateUs with true as sender. EnablePurchase hands the product list on
 * to Purchaser.
 */
using UnityEngine;
using System;
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using Firebase.RemoteConfig;
using System.Collections.Generic;

public class GameConfig
{
    private static GameConfig _instance;

    public EventHandler OnReceiveNotificationRateUs { get; set; }

    public EventHandler OnReceiveNotificationRewarded { get; set; }

    /// <summary>
    /// Starts as UnavailableOther and is overwritten by the result of the check in
    /// InitFirebaseAnalytics.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    public List<InAppPurchases> ProductsList { get; set; }

    // CORE //
    public static GameConfig Game
    {
        // Creates the instance on first access and returns that same instance on every later
        // access.
        get
        {
            if (_instance == null)
            {
                _instance = new GameConfig();
            }
            return _instance;
        }
    }

    public void Start()
    {
        Debug.Log("GameLog - Start");
        FirebaseAnalytics.LogEvent("SA_start_app");
        // Runs before the init calls below, which read their keys and defaults from Constants.
        Constants.LoadGameData();
        InitAppsFlyer();
        InitFirebaseRemoteConfig();
        InitFirebaseAnalytics();
        InitFirebaseMessaging();
        AdsManager.Build.Init();
    }

    public void EnablePurchase(List<InAppPurchases> productsList)
    {
        // An empty list is ignored, which leaves ProductsList and the store untouched. A null list
        // throws on Count.
        if (productsList.Count > 0)
        {
            ProductsList = productsList;
            Purchaser.Build.Start(ProductsList);
        }
    }

    public void Update()
    {
    }

    private void InitFirebaseAnalytics()
    {
        // The continuation runs when the async check completes, possibly off the main thread, and
        // enables collection only if the status is Available.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
                Debug.Log("GameLog - FirebaseAnalytics OK");
            }
            else
            {
                Debug.LogError("GameLog - Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    private void InitFirebaseRemoteConfig()
    {
        // Defaults are set first, so every key has a value even before any fetched data is active.
        InitFirebaseDefaultValues();
        // The fetch is not awaited, so ActivateFetched applies values already fetched earlier, not
        // the result of this call.
        FirebaseRemoteConfig.FetchAsync(TimeSpan.FromSeconds(1));
        FirebaseRemoteConfig.ActivateFetched();
        Debug.Log("GameLog - Active RemoteConfig");
    }

    public void InitFirebaseMessaging()
    {
        // Each call adds another pair of handlers, so calling this twice makes every token and
        // message get handled twice.
        FirebaseMessaging.TokenReceived += (object sender, TokenReceivedEventArgs token) =>
        {
            Debug.Log("GameLog - Received Registration Token: " + token.Token);
            AppsFlyer.updateServerUninstallToken(token.Token);
        };
        FirebaseMessaging.MessageReceived += (object sender, MessageReceivedEventArgs e) =>
        {
            Debug.Log("GameLog - Recived Notification");
            // A missing key gives 0 or false; Int32.Parse and bool.Parse throw on text such as
            // "abc". For example, data {"rewarded":"50"} shows "You collected 50 stars! Enjoy!"
            // and later passes 50 as the sender.
            int parseValueRewarded = e.Message.Data.ContainsKey("rewarded") ? Int32.Parse(e.Message.Data["rewarded"]) : 0;
            bool parseValueRate = e.Message.Data.ContainsKey("rate") ? bool.Parse(e.Message.Data["rate"]) : false;
            Debug.Log("GameLog - Notification - Rewarded " + parseValueRewarded);
            Debug.Log("GameLog - Notification - Rate " + parseValueRate);

            // A reward takes precedence: the rate flag is checked only when the reward is 0.
            if (parseValueRewarded != 0)
            {
                MessageManager.Build.ShowMessage("CONGRATS!", "You collected " + parseValueRewarded + " stars! Enjoy!", "Continue", () =>
                {
                    if (OnReceiveNotificationRewarded != null)
                    {
                        // The amount is passed as the sender, boxed as an int, so handlers must
                        // cast sender to int.
                        OnReceiveNotificationRewarded(parseValueRewarded, EventArgs.Empty);
                    }
                });

            }
            else if (parseValueRate)
            {
                if (OnReceiveNotificationRateUs != null)
                {
                    OnReceiveNotificationRateUs(true, EventArgs.Empty);
                }
            }
        };
    }

    public void InitFirebaseDefaultValues()
    {
        FirebaseRemoteConfig.SetDefaults(Constants.DefaultValuesFirebaseRemoteConfig());
    }

    public void AddFirebaseDefaultValues(Dictionary<string, object> newDefaults)
    {
        // Starts from a new copy of the base defaults. Dictionary.Add throws ArgumentException if
        // a new key already exists there.
        Dictionary<string, object> defaults = Constants.DefaultValuesFirebaseRemoteConfig();
        foreach (KeyValuePair<string, object> item in newDefaults)
        {
            defaults.Add(item.Key, item.Value);
        }
        // Replaces the whole default set with the merged dictionary.
        FirebaseRemoteConfig.SetDefaults(defaults);
    }

    void InitAppsFlyer()
    {
        Debug.Log("GameLog - Init AppsFlyer");
        AppsFlyer.setAppsFlyerKey(Constants.AppsFlyerKey);
        AppsFlyer.setAppID(Constants.PackageName);
        // The string names the callback receiver passed to AppsFlyer; the key and app id come from
        // Constants, so LoadGameData must have run first.
        AppsFlyer.init(Constants.AppsFlyerKey, "AppsFlyerTrackerCallbacks");
    }
}
