// Plain stand-in for the Google Mobile Ads plug-in: no network, no real ads; a load completes a frame later.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api;

public static class MobileAds
{
    public static void Initialize(string appId) { }
}

public enum AdSize { SmartBanner }
public enum AdPosition { Bottom }

public class AdRequest
{
    public class Builder { public AdRequest Build() => new AdRequest(); }
}

public class Ad
{
    protected string id;
    protected bool loaded;
    public event EventHandler OnAdLoaded, OnAdOpening;

    /// <summary>
    /// Here every load succeeds a frame later, with no network.
    /// </summary>
    public void LoadAd(AdRequest request) => Engine.Later(() => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); });

    public void Show()
    {
        Console.WriteLine($"[ads] {GetType().Name} {id} shows");
        loaded = false;
        OnAdOpening?.Invoke(this, EventArgs.Empty);
    }
}

public class BannerView : Ad
{
    public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; }
}

public class InterstitialAd : Ad
{
    public InterstitialAd(string adUnitId) { id = adUnitId; }
    public bool IsLoaded() => loaded;
}
