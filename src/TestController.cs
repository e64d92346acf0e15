/*
 * A sample MonoBehaviour that starts GameConfig, enables purchasing with one consumable,
 * subscribes to both notification events and offers click handlers for buying, popups and ads. In
 * Start, GameConfig.Start runs before EnablePurchase, so Constants are loaded and services are
 * started before the store is initialized.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System;

public class TestController : MonoBehaviour
{

    List<InAppPurchases> ProductsList;

    // Use this for initialization
    void Start()
    {
        // One consumable priced 2.0 that grants 200, the only entry that OnClickBuy uses.
        ProductsList = new List<InAppPurchases>
        {
            new InAppPurchases {Id = "com.melvotix.com",  Type = ProductType.Consumable, Price = 2.0f, PurchaseAmount = 200},
        };
        GameConfig.Game.Start();
        GameConfig.Game.EnablePurchase(ProductsList);
        // Subscribed after the services start; GameConfig checks for null, so a notification
        // handled before this point raises no event.
        GameConfig.Game.OnReceiveNotificationRewarded += OnReceiveNotificationRewarded_event;
        GameConfig.Game.OnReceiveNotificationRateUs += OnReceiveNotificationRateUs_event;
    }

    // Update is called once per frame
    void Update()
    {
        GameConfig.Game.Update();
    }

    // FUNCIONES DE GAME FULL //

    public void OnReceiveNotificationRewarded_event(System.Object sender, EventArgs arg)
    {
        // GameConfig passes the reward amount as a boxed int sender, so this cast holds only for
        // that event.
        int rewarded = (int)sender;
        Debug.Log("WIN " + rewarded);
    }

    public void OnReceiveNotificationRateUs_event(System.Object sender, EventArgs arg)
    {
        // Opens the rate popup with empty callbacks for every choice.
        MessageManager.Build.ShowRate(() => { }, () => { }, () => { });
    }

    // FUNCIONES DE PRUEBAS //
    public void OnClickBuy()
    {
        // Buys the first list entry; Start must have filled ProductsList first.
        Purchaser.Build.Buy(ProductsList[0]);
    }

    public void OnClickRate()
    {
        MessageManager.Build.ShowRate(() => { }, () => { }, () => { });
    }

    public void OnClickMessakge()
    {
        MessageManager.Build.ShowMessage("Test", "You WON!", "Thanks", () =>
        {
            Debug.Log("Action");
        });
    }

    public void ShowBanner()
    {
        AdsManager.Build.RequestBanner(true);
    }

    public void ShowInterstitial()
    {
        AdsManager.Build.RequestInterstitial();
    }

    public void ShowRewarded()
    {
        AdsManager.Build.RequestCurrency();
    }

    public void ShowCustomAds()
    {
        AdsManager.Build.RequestCustomAds();
    }
}
