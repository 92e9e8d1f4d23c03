using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Makes and loads the AdMob banner and interstitial once, and lives on across scene loads.
/// </summary>
public class Controller_AdMob : MonoBehaviour
{
    #region Singleton
    protected static Controller_AdMob instance;
    public static Controller_AdMob Instance { get; set; }
    #endregion

    //テスト用の広告ユニットID
    private string bannerId = "ca-app-pub-3940256099942544/2934735716";
    private string interstitialId = "ca-app-pub-3940256099942544/4411468910";

    public BannerView bannerView;
    public InterstitialAd interstitial;

    void Awake()
    {
        // A second copy made when Scene_Home loads again destroys itself, so the loaded ads stay.
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        RequestBanner();
        RequestInterstitial();
    }

    private void RequestBanner()
    {
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.Show();
    }

    /// <summary>
    /// An interstitial shows only once, so a new one is loaded when it closes.
    /// </summary>
    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    private void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        interstitial.Destroy();
        RequestInterstitial();
    }
}
