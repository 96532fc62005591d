/*
 * Wraps the mobile ads SDK in one controller that survives scene loads. Each request method picks
 * a test or live unit ID based on IsTesting and then loads the banner, interstitial or rewarded
 * video. SDK callbacks update the loaded flags. The rewarded video is the SDK's shared object and
 * its handlers are hooked once in Awake, so RequestGlobal must come after Awake. Its callbacks
 * show the video as soon as it loads and report reward, failure or close to
 * GameplayController.instance.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobController : MonoBehaviour
{
    /// <summary>
    /// AppID is passed to MobileAds.Initialize. BannerID, IntersitialID and GlobalID are the unit
    /// IDs the request methods use when IsTesting is false.
    /// </summary>
    public string AppID;
    public string BannerID;
    public string IntersitialID;
    public string GlobalID;
    public bool IsFromGame;
    public bool IsTesting;
    /// <summary>
    /// The SDK callbacks keep BannerLoaded and GlobalLoaded current. GameplayController.Start reads
    /// BannerLoaded to avoid a second banner request, and ReRequestGlobal waits on GlobalLoaded.
    /// </summary>
    public bool BannerLoaded,IntersitialLoaded,GlobalLoaded;
    /// <summary>
    /// Awake overwrites these three, whatever the inspector holds. The request methods use them
    /// when IsTesting is true.
    /// </summary>
    public string BannerIDT;
    public string IntersitialIDT;
    public string RewardedGLobalIDT;
    public System.Action AfterRewardedMethod;
    /// <summary>
    /// Holds the first controller to wake. Later copies find it non-null in Awake and remove
    /// themselves.
    /// </summary>
    public static AdMobController Instance
    {
        get;
        set;
    }

    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// globalReward refers to the SDK's shared RewardBasedVideoAd.Instance and is assigned in
    /// Awake.
    /// </summary>
    private RewardBasedVideoAd multiplyReward,coinReward,chanceReward,globalReward;

    private void Awake() {
        // A controller loaded again with its scene leaves the surviving one in charge.
        if (Instance) {
            Destroy(this);
            return;
        }
        // Initialization runs only in the surviving controller, after the duplicate check.
        MobileAds.Initialize(AppID);

        BannerIDT = "ca-app-pub-3940256099942544/6300978111";
        IntersitialIDT = "ca-app-pub-3940256099942544/1033173712";
        RewardedGLobalIDT = "ca-app-pub-3940256099942544/5224354917";
        
        Instance = this;
        // Instance is set before any later scene loads, so the copy that scene brings finds it and
        // returns early above.
        DontDestroyOnLoad(this);

        // The rewarded video object is shared, so handlers are attached once, by the first controller.
        globalReward =  RewardBasedVideoAd.Instance;
        globalReward.OnAdLoaded += HandleRewardBasedVideoLoadedG;
        globalReward.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoadG;
        globalReward.OnAdOpening += HandleRewardBasedVideoOpenedG;
        globalReward.OnAdStarted += HandleRewardBasedVideoStartedG;
        globalReward.OnAdRewarded += HandleRewardBasedVideoRewardedG;
        globalReward.OnAdClosed += HandleRewardBasedVideoClosedG;
        globalReward.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplicationG;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    #region [BANNER]
    /// <summary>
    /// Each call builds a new smart banner anchored at the bottom, hooks its handlers and starts
    /// loading. GameplayController calls it only while BannerLoaded is false, so one banner stays
    /// up across scene reloads.
    /// </summary>
    public void RequestBanner()
    {
        // The test ID is the default, and the branch below swaps in the live ID only when
        // IsTesting is false. The other request methods choose their IDs the same way.
        string adUnitId = BannerIDT;
        if (IsTesting) {
            adUnitId = BannerIDT;
        }
        else {
            adUnitId = BannerID;
        }
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Register for ad events.
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }
    /// <summary>
    /// bannerView is null until RequestBanner has run, so this call must come after it.
    /// BannerLoaded is left unchanged.
    /// </summary>
    public void CloseBannerAd() {
        bannerView.Destroy();
    }

    #region Banner callback handlers

    public void HandleOnAdLoaded(object sender, System.EventArgs args) {
        BannerLoaded = true;
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    /// <summary>
    /// Clearing the flag lets the next GameplayController.Start request a banner again.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        BannerLoaded = false;
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args) {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args) {
        BannerLoaded = false;
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args) {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
    #endregion

    #endregion

    #region [INTERSITIAL]
    /// <summary>
    /// The previous interstitial is destroyed before the field is replaced. Only the newest one is
    /// held, and only it carries these handlers.
    /// </summary>
    public void RequestIntersitial() {
        string adUnitId = IntersitialIDT;
        if (IsTesting) {
            adUnitId = IntersitialIDT;
        }
        else {
            adUnitId = IntersitialID;
        }
        // Initialize an InterstitialAd, destroying the one it replaces.
        if (interstitial != null) {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleOnAdLoadedIntersitial;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoadIntersitial;
        interstitial.OnAdOpening += HandleOnAdOpenedIntersitial;
        interstitial.OnAdClosed += HandleOnAdClosedIntersitial;
        interstitial.OnAdLeavingApplication += HandleOnAdLeftApplicationIntersitial;

        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void CloseIntersitial() {
        interstitial.Destroy();
    }
    /// <summary>
    /// Requires RequestIntersitial to have run first. If the ad has not loaded yet, this call does
    /// nothing and requests nothing.
    /// </summary>
    public void ShowIntersitial() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
    }

    #region InterstitialAd callback handlers

    public void HandleOnAdLoadedIntersitial(object sender, System.EventArgs args) {
    }

    public void HandleOnAdFailedToLoadIntersitial(object sender, AdFailedToLoadEventArgs args) {
        Debug.Log(
            "HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    /// <summary>
    /// Opening starts the next load right away: RequestIntersitial destroys this object and builds
    /// its replacement.
    /// </summary>
    public void HandleOnAdOpenedIntersitial(object sender, System.EventArgs args) {
        RequestIntersitial();
    }

    public void HandleOnAdClosedIntersitial(object sender, System.EventArgs args) {
    }

    /// <summary>
    /// Leaving the app also queues a fresh interstitial.
    /// </summary>
    public void HandleOnAdLeftApplicationIntersitial(object sender, System.EventArgs args) {
        RequestIntersitial();
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion
    #endregion

    #region [REWARDED] GLOBAL
    /// <summary>
    /// Only starts the load. The handlers were attached in Awake, and HandleRewardBasedVideoLoadedG
    /// shows the video once loading finishes.
    /// </summary>
    public void RequestGlobal() {
        string adUnitId = RewardedGLobalIDT;
        if (IsTesting) {
            adUnitId = RewardedGLobalIDT;
        }
        else {
            adUnitId = GlobalID;
        }
        AdRequest request = new AdRequest.Builder().Build();
        globalReward.LoadAd(request, adUnitId);
    }

    public void ShowGlobal() {
        if (globalReward.IsLoaded()) {
            globalReward.Show();
        }
    }


    #region RewardedGlobal  callback handlers


    /// <summary>
    /// Because the video shows on load, a RequestGlobal call ends in playback.
    /// GameplayController.DoShowGlobal relies on this and never calls ShowGlobal.
    /// </summary>
    public void HandleRewardBasedVideoLoadedG(object sender, System.EventArgs args) {
        GlobalLoaded = true;
        ShowGlobal();
    }

    /// <summary>
    /// The failure message goes to CancellingAd, which displays it and hides the loading fader two
    /// seconds later.
    /// </summary>
    public void HandleRewardBasedVideoFailedToLoadG(object sender, AdFailedToLoadEventArgs args) {
        GlobalLoaded = false;
        GameplayController.instance.CancellingAd("Gagal Memuat Ad, Cek Internet Mu");
    }

    public void HandleRewardBasedVideoOpenedG(object sender, System.EventArgs args) {

        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStartedG(object sender, System.EventArgs args) {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// Closing also goes through CancellingAd, whether or not a reward was granted, so the fader
    /// hides two seconds after the close.
    /// </summary>
    public void HandleRewardBasedVideoClosedG(object sender, System.EventArgs args) {

        GlobalLoaded = false;
        GameplayController.instance.CancellingAd("Tonton Adnya Sampe Abis Dong...");
    }

    /// <summary>
    /// The reward unlocks normal mode through RewardedAdDone.
    /// </summary>
    public void HandleRewardBasedVideoRewardedG(object sender, Reward args) {
        GameplayController.instance.RewardedAdDone();
    }

    public void HandleRewardBasedVideoLeftApplicationG(object sender, System.EventArgs args) {
        MonoBehaviour.print(
            "HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion
    #endregion
}
