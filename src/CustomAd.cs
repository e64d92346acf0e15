/*
 * At construction, instantiates the Prefab/CustomAds resource, but only when
 * Constants.CustomAdsActive is true. Show then asks that instance's CustomAdController to display
 * the ad. When the flag was false the prefab field stays null and Show does nothing.
 */
using UnityEngine;
using Firebase.Analytics;

public class CustomAd
{

    private GameObject CustomAdPrefab;

    public CustomAd()
    {
        Debug.Log("GameLog - RequestCustomAds");
        if (Constants.CustomAdsActive)
        {
            Debug.Log("GameLog - CustomAdsActive TRUE");
            GameObject myPrefab = Resources.Load("Prefab/CustomAds") as GameObject;
            CustomAdPrefab = GameObject.Instantiate(myPrefab);
            Debug.Log("GameLog - CustomAdsActive Result " + (CustomAdPrefab != null ? "OK" : "NULL"));
        }
    }

    public void Show()
    {

        // The prefab is null when custom ads were inactive at construction; the flag is not
        // checked again here.
        if (CustomAdPrefab != null)
        {
            CustomAdPrefab.GetComponent<CustomAdController>().Show(true);
        }
    }
}
