// Stand-in for the ads, analytics and in-app billing manager: no ad network, store or analytics.
// Banners, popups and events go to the log. No rewarded video is ready and every purchase answers
// unpaid, unless a test's own call sets rewardedVideoReady or answerPaid.
using System.Collections;
using UnityEngine;

public class AdsManager : MonoBehaviour, AdsPlacement
{
    public static AdsManager Instance;

    public delegate void OnInappItemPurchase(bool result, string productID);
    public delegate void OnRewardedVideo(RewardVideoResults result, RewardType rewardType, int valueOfReward);

    public event OnInappItemPurchase OnItemPurchased;
    public event OnRewardedVideo OnRewardedVideoCallBack;

    [HideInInspector] public bool rewardedVideoReady;
    [HideInInspector] public bool answerPaid;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetCanvas(GameObject canvas) { }
    public void SetEventLog(string eventName) => print("Event " + eventName);
    public bool HasRewardedVideo() => rewardedVideoReady;

    /// <summary>The result comes on a later frame, whatever the time scale: Completed only when a video
    /// is ready, else Failed.</summary>
    public void ShowRewardedVideo(RewardType rewardType, int valueOfReward)
    {
        print("Rewarded video " + rewardType);
        StartCoroutine(RewardLater(rewardType, valueOfReward));
    }

    IEnumerator RewardLater(RewardType rewardType, int valueOfReward)
    {
        yield return null;
        OnRewardedVideoCallBack?.Invoke(rewardedVideoReady ? RewardVideoResults.Completed : RewardVideoResults.Failed, rewardType, valueOfReward);
    }

    public void PurchaseProduct(string productID)
    {
        print("Purchase " + productID + (answerPaid ? ": paid" : ": unpaid"));
        OnItemPurchased?.Invoke(answerPaid, productID);
    }

    public void ShowRateUsPopUp() => print("Rate us popup");
    public void ShowRemoveAdsPopUp() => print("Remove ads popup");
    public void ShowMenuBanner() => print("Menu banner");
    public void ShowOtherBanners() => print("Other banners");
    public void HideOtherBanners() => print("Banners hidden");

    public void OnLoading() => print("Ad placement Loading");
    public void OnHomeButton() => print("Ad placement Home");
    public void OnNextButton() => print("Ad placement Next");
    public void OnReplayButton() => print("Ad placement Replay");
    public void OnGamePause() => print("Ad placement Pause");
    public void OnGameFail() => print("Ad placement Fail");
    public void OnGameComplete() => print("Ad placement Complete");
    public void OnMoreGames() => print("Ad placement MoreGames");
    public void OnExitScreen() => print("Ad placement Exit");
    public void OnSettingsScreen() => print("Ad placement Settings");
}
