/*
 * When the object is clicked, logs an analytics event and opens the store page for the package
 * name held in Constants.
 */
using UnityEngine;
using Firebase.Analytics;


public class ButtonClickCustomAd : MonoBehaviour
{
    void OnMouseDown()
    {
        FirebaseAnalytics.LogEvent("SA_customAd_clicked");
        Application.OpenURL("market://details?id=" + Constants.CustomAdsAndroidPackageName);
    }
}
