using UnityEngine;
using System;
using GoogleMobileAds.Api;
using Firebase.Analytics;
using Firebase.RemoteConfig;

public delegate void OnRewardGrantedEventHandler(object sender, EventArgs e);

/// <summary>
/// Lazy singleton for the banner, rewarded video and interstitial ads. Init must run before any
/// Request method, because those methods use the objects that ConfigureAds creates.
/// </summary>
public class AdsManager
{
    public OnRewardGrantedEventHandler OnRewardGrantedEvent;

    private bool OnRewardCorrect;

	private static AdsManager _instance;

	private BannerView MyBannerView;
	private RewardBasedVideoAd MyRewardBaseVideo;
	private InterstitialAd MyInterstitialVideo;

	/// <summary>
	/// Obitene la instanciua de Ads manager
	/// </summary>
	/// <value>The build.</value>
	public static AdsManager Build
	{
		get 
		{
			if(_instance == null)  _instance = new AdsManager();
			return _instance;
		}
	}
	
	/// <summary>
	/// Inicializa los metodos de cada uno de los ADS.
	/// </summary>
	public void Init()
    {
		// Ads are configured first and the reward flag is cleared after.
		ConfigureAds();
        OnRewardCorrect = false;
	}

	/// <summary>
    /// Configures the ads, se encarga de darle el appID del usuario para mostrar los ADS y de configurar 
    /// MyRewardBaseVideo, metodos de obtencion de ads para los diferentes tipos que se necesite
    /// </summary>
	private void ConfigureAds()
    {
        Debug.Log("GameLog - ConfigureAds");
        MobileAds.Initialize(Constants.appId);
        MyRewardBaseVideo = RewardBasedVideoAd.Instance;

        //when user finish currency add
        //solo reconoce el hecho cuando se envia el video de ad completo.
        MyRewardBaseVideo.OnAdRewarded += (sender, args) =>
        {
            OnRewardCorrect = true;
        };
        //when the ad fails
        MyRewardBaseVideo.OnAdFailedToLoad += (sender, args) =>
        {
            Debug.LogWarning("GameLog - MyRewardBaseVideo.OnAdFailedToLoad");
            FirebaseAnalytics.LogEvent("SA_rewarded_not_available");
            // Reloads right away after a failure, so a later RequestCurrency may find an ad ready.
            MyRewardBaseVideo.LoadAd(new AdRequest.Builder().Build(), Constants.adUnitIdRewarded);
        };
        //when the video is closed
        //evalua si la variable OnRewardCorrect, manda la confirmacion de que ha visto el video completo 
        //y entonces lanza el reward de lo contrario simplemente envia vacio el regalo
        MyRewardBaseVideo.OnAdClosed += (sender, e) =>
        {
            if (OnRewardCorrect)
            {
                Debug.Log("GameLog - OnRewardCorrect");
                FirebaseAnalytics.LogEvent("SA_rewarded_completed");
                // The sender argument carries the RewardState rather than this manager, so
                // listeners must read the outcome from sender.
                if (OnRewardGrantedEvent != null) OnRewardGrantedEvent(RewardState.Correct, System.EventArgs.Empty);
                // Cleared so that a later close without a reward reports Canceled.
                OnRewardCorrect = false;
            }
            else
            {
                Debug.Log("GameLog - OnRewardCanceled");
                FirebaseAnalytics.LogEvent("SA_rewarded_canceled");
                if (OnRewardGrantedEvent != null) OnRewardGrantedEvent(RewardState.Canceled, System.EventArgs.Empty);
            }
            // A shown rewarded ad cannot be shown again, so a new one is loaded for the next
            // request.
            MyRewardBaseVideo.LoadAd(new AdRequest.Builder().Build(), Constants.adUnitIdRewarded);
        };

        MyRewardBaseVideo.LoadAd(new AdRequest.Builder().Build(), Constants.adUnitIdRewarded);
        LoadInterstitial();
		MyCustomAd = new CustomAd();
	}

    /// <summary>
    /// Requests the banner.
    /// </summary>
    public void RequestBanner(bool show)
    {
       Debug.Log("GameLog - Request Banner");
       if (show)
       {
           // A show request while a banner already exists does nothing. Hiding destroys the
           // banner, so the next show builds and loads a new one.
           if (MyBannerView == null)
           {
               MyBannerView = new BannerView(Constants.adUnitIdBanner, AdSize.SmartBanner, AdPosition.Bottom);
               AdRequest request = new AdRequest.Builder().Build();
               MyBannerView.LoadAd(request);
               Debug.Log("GameLog - LOAD Banner");
           }
       }
       else
       {
           if (MyBannerView != null)
           {
               MyBannerView.Destroy();
               MyBannerView = null;
           }
       }
    }

	/// <summary>
	/// Request custom ads.
	/// </summary>
	private CustomAd MyCustomAd;

	public void RequestCustomAds()
    {
       Debug.Log("GameLog - Request Custom Ads");
       // MyCustomAd is only assigned in ConfigureAds, so Init must have run before this.
       MyCustomAd.Show();
    }
    /// <summary>
    /// Requests the currency.
    /// </summary>
    public void RequestCurrency()
    {
       Debug.Log("GameLog - Request Currency");
       // With no ad loaded, listeners get Fail at once and no close event follows.
       if (MyRewardBaseVideo.IsLoaded())
       {
           Debug.Log("GameLog - LOAD Currency");
           // Reset before showing so a reward from an earlier video cannot count for this one.
           OnRewardCorrect = false;
           MyRewardBaseVideo.Show();
       }
       else
       {
           Debug.LogWarning("GameLog - NOT LOAD Currency");
           if (OnRewardGrantedEvent != null) OnRewardGrantedEvent(RewardState.Fail, System.EventArgs.Empty);
       }
    }

    /// <summary>
    /// Requests the interstitial.
    /// </summary>
    public void RequestInterstitial()
    {
		Debug.Log("GameLog - Request Interstitial");
        // When nothing is loaded, this does nothing and raises no event.
        if (MyInterstitialVideo.IsLoaded())
        {
            Debug.Log("GameLog - LOAD Interstitial");
            FirebaseAnalytics.LogEvent("Interstitial_Showed");
            MyInterstitialVideo.Show();
        }
	}
	
	/// <summary>
    /// Se encarga de cargar el Video del Ad para que luego aparezca durante la ejecucion del juego
    /// </summary>
	public void LoadInterstitial()
    {
        // The previous interstitial is destroyed before it is replaced.
        if (MyInterstitialVideo != null)
        {
            MyInterstitialVideo.Destroy();
        }
        MyInterstitialVideo = new InterstitialAd(Constants.adUnitIdInterstitial);
        MyInterstitialVideo.LoadAd(new AdRequest.Builder().Build());
        // Both failure and close call LoadInterstitial again, so a fresh interstitial is always
        // being loaded. Handlers go on each new instance.
        MyInterstitialVideo.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
        MyInterstitialVideo.OnAdClosed += Interstitial_OnAdClosed;

	}

	void Interstitial_OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
    {
		LoadInterstitial();
	}

	void Interstitial_OnAdClosed (object sender, System.EventArgs e)
    {
		LoadInterstitial();
	}

	public enum RewardState
	{
        Correct, Fail, Canceled
	}
}
