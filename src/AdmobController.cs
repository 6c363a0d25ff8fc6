using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdmobController : MonoBehaviour
{

    string AppId = "ca-app-pub-0000000000000000~0000000000";

    string interstitialId = "ca-app-pub-0000000000000000/0000000000";
    string bannerId = "ca-app-pub-0000000000000000/0000000001";

    public static AdmobController Admob;

    private static InterstitialAd interstitialAd;
    private static BannerView bannerAd;

    private bool noAdsActivado;

    
    void Awake()
    {
        Admob = this;
    }


    void Start()
    {

        #region Constructores

        // Must run before the banner and interstitial are requested.
        MobileAds.Initialize(AppId);

        PedirBanner();
        PedirIntersticial();

        // The banner's handler is attached after its request is made, since the ad object only
        // exists once PedirBanner has run.
        bannerAd.OnAdLoaded += HandleBannerOnLoad;

        #endregion
        RandomIntersticial();
    }

    void Update()
    {
        // The back key shows an interstitial unless noAdsActivado is set.
        if (Input.GetKeyDown(KeyCode.Escape) && !noAdsActivado)
        {
            MostrarIntersticial();
        }
    }

    #region Crear Ads
    void PedirBanner()
    {
        bannerAd = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        bannerAd.LoadAd(request);
    }

    /// <summary>
    /// Each call builds a new InterstitialAd, replacing the static reference to the previous one,
    /// and attaches the opening handler to it.
    /// </summary>
    void PedirIntersticial()
    {
        interstitialAd = new InterstitialAd(interstitialId);
        interstitialAd.OnAdOpening += HandleInterstitialOnOpening;

        AdRequest request = new AdRequest.Builder().Build();

        interstitialAd.LoadAd(request);
    }
   
    #endregion

    #region Abrir Ads

    void HandleInterstitialOnOpening(object sender, EventArgs e)
    {
        // Asks for the next interstitial as soon as one opens, so one is ready for the next show.
        PedirIntersticial();
    }

    void HandleBannerOnLoad(object sender, EventArgs e)
    {
        MostrarBanner();
    }


    #endregion

    #region Mostrar Ads
    public void MostrarIntersticial()
    {
        // Shows only when an ad is loaded and the saved "puntuaciontotal" is over 20.
        if (interstitialAd.IsLoaded() && PlayerPrefs.GetInt("puntuaciontotal", 0) > 20)
        {
            interstitialAd.Show();

        }
    }

    void MostrarBanner()
    {
        bannerAd.Show();
    }
    public void RandomIntersticial()
    {
        StartCoroutine("TiempoIntersticial");
    }

    IEnumerator TiempoIntersticial()
    {
        // Eight seconds after start there is a 1 in 2 chance of an interstitial, and only while
        // the cover screen is showing.
        yield return new WaitForSeconds(8);
        if (UnityEngine.Random.Range(0, 2) == 0 && PortadaManager.estado == PortadaManager.Estado.Portada)
        {
            MostrarIntersticial();
        }
    }
    #endregion
}
