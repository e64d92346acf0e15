using UnityEngine;
using System;
using System.Collections.Generic;
using Firebase.RemoteConfig;

/// <summary>
/// Static access to the JSON config read by LoadGameData and to Remote Config values. LoadGameData
/// must run before any Data-backed property, or Data is null and those getters throw
/// NullReferenceException.
/// </summary>
public class Constants
{
    /// <summary>
    /// Datos de configuracion del juego y de Ads que se utilizan durante la ejecucion del mismo
    /// </summary>
    private static ConstantsJson Data;

    /// <summary>
    /// AdAppId (Android)
    /// </summary>
    public static string appId
    {
        // The ad IDs returned here are always the Android ones.
        get { return Data.AdAppId_Android; }
    }

    /// <summary>
    /// AdUnitIdBanner (Android)
    /// </summary>
    public static string adUnitIdBanner
    {
        get { return Data.AdUnitIdBanner_Android; }
    }

    /// <summary>
    /// AdUnitIdInterstitial(Android)
    /// </summary>
    public static string adUnitIdInterstitial
    {
        get { return Data.AdUnitIdInterstitial_Android; }
    }

    /// <summary>
    /// AdUnitIdRewarded (Android)
    /// </summary>
    public static string adUnitIdRewarded
    {
        get { return Data.AdUnitIdRewarded_Android; }
    }

    /// <summary>
    /// Package name 
    /// </summary>
    public static string PackageName
    {
        get { return Data.PackageName; }
    }

    /// <summary>
    /// Android rate url
    /// </summary>
    public static string Android_Rate_Url
    {
        get { return "market://details?id=" + PackageName; }
    }

    /// <summary>
    /// iOS rate url
    /// </summary>
    public static string iOS_Rate_Url
    {
        get { return "itms-apps://itunes.apple.com/app/id" + Data.IOS_Id; }
    }

    /// <summary>
    /// AppsFlyer Key
    /// </summary>
    public static string AppsFlyerKey
    {
        get { return Data.AppFlayerKey; }
    }

    /// <summary>
    /// Id iOS App
    /// </summary>
    public static string AppsFlyerAppIdiOS
    {
        get { return Data.IOS_Id; }
    }

    /// <summary>
    /// Firebase Remote Config Custom Ads active
    /// </summary>
	private static string customAdsActive = "custom_ads_active";

    /// <summary>
    /// Firebase Remote Config Custom Ads ImageURL
    /// </summary>
	private static string customAdsImageUrl = "custom_ads_imageurl";

	/// <summary>
    /// Firebase Remote Config Custom Ads Android PackageName
    /// </summary>
    private static string customAdsAndroidPackageName = "custom_ads_android_packagename";

    /// <summary>
    /// Firebase Remote Config Custom Ads iOS PackageName
    /// </summary>
	private static string customAdsIosPackageName = "custom_ads_ios_packagename";

    /// <summary>
    /// Default Values for Firebase Remote Config
    /// </summary>
    /// <returns></returns>
	public static Dictionary<string, object> DefaultValuesFirebaseRemoteConfig()
	{
		// Dictionary.Add throws on a duplicate key, so each key may appear only once. With these
		// defaults, custom ads are off and the URL and package names are empty.
		Dictionary<string, object> defaults = new Dictionary<string, object>();

		defaults.Add(customAdsActive, false);
		defaults.Add(customAdsImageUrl, string.Empty);
		defaults.Add(customAdsAndroidPackageName, string.Empty);
        defaults.Add(customAdsIosPackageName, string.Empty);

		return defaults;
	}

    /// <summary>
    /// Propiedad que muestra si hay la opcion de mostrar ad personalizado
    /// </summary>
    public static bool CustomAdsActive
    {
        get{
                // Reads the current Remote Config value on every access; nothing is cached here.
                return FirebaseRemoteConfig.GetValue(customAdsActive).BooleanValue;
            }
    }

    /// <summary>
    /// Propiedad que muestra si hay la direccion de imagen o url a descargar
    /// </summary>
    public static string CustomAdsImageUrl
    {
        get{
                return FirebaseRemoteConfig.GetValue(customAdsImageUrl).StringValue;
            }
    }

    /// <summary>
    /// Propiedad que muestra el nombre de los paquetes android que se pueden mostrar de forma personalizada 
    /// </summary>
    public static string CustomAdsAndroidPackageName
    {
        get{
                return FirebaseRemoteConfig.GetValue(customAdsAndroidPackageName).StringValue;
            }
    }

    /// <summary>
    /// Propiedad que muestra el nombre de los paquetes iOS que se pueden mostrar de forma personalizada 
    /// </summary>
    public static string CustomAdsIosPackageName
    {
        get{
                return FirebaseRemoteConfig.GetValue(customAdsIosPackageName).StringValue;
            }
    }

    /// <summary>
    /// Load basic data
    /// </summary>
    public static void LoadGameData()
    {
        // Assigned first so Data is never null even when the config file is missing. The string
        // properties then return null.
        Data = new ConstantsJson();

        UnityEngine.Object _data = Resources.Load("ConfigFiles/config");
        if (_data != null)
        {
            // The asset's text is parsed as JSON. Fields absent from the JSON keep their default
            // values.
            Data = JsonUtility.FromJson<ConstantsJson>(_data.ToString());
            Debug.Log("GameLog - Load Data");
        }
        else
        {
            Debug.LogWarning("GameLog - Please add config.json in Common/Resources/ConfigFiles Folder");
        }
    }
}
