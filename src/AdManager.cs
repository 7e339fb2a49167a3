using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Scene singleton that keeps a rewarded video loaded and shows it on request.
/// </summary>
public class AdManager : MonoBehaviour {

    // Google's sample ad unit for rewarded videos
    private const string REWARD_AD_UNIT_ID = "ca-app-pub-3940256099942544/5224354917";

    RewardBasedVideoAd rewardBasedVideo;

    static AdManager _instance = null;
    public static AdManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // A second copy is destroyed at once, so the first instance always wins.
        if (_instance)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        _instance = this;
    }

    // Use this for initialization
    void Start () {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardMovie();
    }

    void RequestRewardMovie() {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), REWARD_AD_UNIT_ID);
    }

    /// <summary>
    /// Shows the loaded video, then loads the next one.
    /// </summary>
    public void ShowRewardMovie() {

        if (rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
        }
        RequestRewardMovie();
    }
}
