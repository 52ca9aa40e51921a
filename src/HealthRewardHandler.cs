/*
 * Colours the player's health text by hit points once a second. When health drops to 20 or below,
 * it offers a popup that pauses the game and restores health after a rewarded ad completes.
 */
using UnityEngine;

public class HealthRewardHandler : MonoBehaviour
{

    public FPSPlayer player;
    public HealthText healthText;
    public GameObject healthPopup;

    bool popupBool;
    bool parachutebool;

    private void OnEnable()
    {
        InvokeRepeating("SetHealthColor", 0.1f, 1f);
    }

    void SetHealthColor()
    {
        // Bands: 75 and up green, above 20 and below 50 yellow, 20 or less red; 50 to 75 keeps the
        // last colour, e.g. 60 after green stays green.
        if (player.hitPoints >= 75f)
        {

            healthText.GetComponent<GUIText>().color = Color.green;
        }
        if (player.hitPoints > 20f && player.hitPoints < 50f)
        {
            healthText.GetComponent<GUIText>().color = Color.yellow;
        }
        else if (player.hitPoints <= 20f)
        {
            // popupBool limits the popup to one showing until a completed ad reward resets it.
            if (!popupBool)
            {
                popupBool = true;
                ShowHealthPopup();
            }
            healthText.GetComponent<GUIText>().color = Color.red;

        }
    }

    public void ShowHealthPopup()
    {
        if (AdsManager.Instance && AdsManager.Instance.HasRewardedVideo())
        {
            Time.timeScale = 0;
            healthPopup.SetActive(true);
        }
    }

    public void WatchAdForHealth()
    {
        if(AdsManager.Instance && AdsManager.Instance.HasRewardedVideo())
        {
            // Subscribes before showing so the result is received; the handler unsubscribes
            // itself. The popup closes whether or not a video was shown.
            AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
            AdsManager.Instance.ShowRewardedVideo(RewardType.Health,100);
        }
        healthPopup.SetActive(false);
    }

    public void ClosePopup()
    {
        healthPopup.SetActive(false);
        Time.timeScale = 1f;
    }

    private void Instance_OnRewardedVideoCallBack(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
    {
        // Health becomes the reward value, 100 as passed by WatchAdForHealth; time resumes
        // whatever the result.
        if(_result == RewardVideoResults.Completed && _rewardType== RewardType.Health)
        {
            player.hitPoints = _valueOfReward;
            popupBool = false;
            healthText.GetComponent<GUIText>().color = Color.green;
        }
        Time.timeScale = 1f;
        AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
    }
}
