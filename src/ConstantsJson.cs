/*
 * A serializable holder for the package id, the iOS id, the per-platform ad app and ad unit ids,
 * and a key string. The constructor fills every field, and ShowDataConsole writes them all to the
 * Unity console for checking. Because the class is marked Serializable, Unity can serialize its
 * public fields. Nothing else is done with the values here.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class ConstantsJson
{

    public string PackageName;
    public string IOS_Id;

    public string AdAppId_Android;
    public string AdUnitIdBanner_Android;
    public string AdUnitIdInterstitial_Android;
    public string AdUnitIdRewarded_Android;
    public string AdAppId_iOS;
    public string AdUnitIdBanner_iOS;
    public string AdUnitIdInterstitial_iOS;
    public string AdUnitIdRewarded_iOS;
    public string AppFlayerKey;

    /// <summary>
    /// After construction no field is null, so callers can compare or concatenate the fields
    /// without null checks; any field a loader leaves unset stays empty.
    /// </summary>
    public ConstantsJson()
    {
        PackageName = string.Empty;
        IOS_Id = string.Empty;
        AdAppId_Android = string.Empty;
        AdUnitIdBanner_Android = string.Empty;
        AdUnitIdInterstitial_Android = string.Empty;
        AdUnitIdRewarded_Android = string.Empty;
        AdAppId_iOS = string.Empty;
        AdUnitIdBanner_iOS = string.Empty;
        AdUnitIdInterstitial_iOS = string.Empty;
        AdUnitIdRewarded_iOS = string.Empty;
        AppFlayerKey = string.Empty;
    }

    /// <summary>
    /// Writes one console line per field, each with the "GameLog - " prefix and the field name, so
    /// the values can be checked on a device log.
    /// </summary>
    public void ShowDataConsole()
    {
        Debug.Log("GameLog - PackageName > " + PackageName);
        Debug.Log("GameLog - IOS_Id > " + IOS_Id);
        Debug.Log("GameLog - AdAppId_Android > " + AdAppId_Android);
        Debug.Log("GameLog - AdUnitIdBanner_Android > " + AdUnitIdBanner_Android);
        Debug.Log("GameLog - AdUnitIdInterstitial_Android > " + AdUnitIdInterstitial_Android);
        Debug.Log("GameLog - AdUnitIdRewarded_Android > " + AdUnitIdRewarded_Android);
        Debug.Log("GameLog - AdAppId_iOS > " + AdAppId_iOS);
        Debug.Log("GameLog - AdUnitIdBanner_iOS > " + AdUnitIdBanner_iOS);
        Debug.Log("GameLog - AdUnitIdInterstitial_iOS > " + AdUnitIdInterstitial_iOS);
        Debug.Log("GameLog - AdUnitIdBanner_iOS > " + AdUnitIdBanner_iOS);
        Debug.Log("GameLog - AdUnitIdRewarded_iOS > " + AdUnitIdRewarded_iOS);
        Debug.Log("GameLog - AppFlayerKey > " + AppFlayerKey);
    }
}
