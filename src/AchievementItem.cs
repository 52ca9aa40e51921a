/*
 * Shows one achievement from an ItemData and handles claiming its reward. Each refresh recomputes
 * the completed flag from current against max. It then shows one of three things: a progress view,
 * a claim button or a collected marker. Claiming sets the reward flag, moves one from the
 * manager's completed count to its collected count, and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    [SerializeField] private Text title;
    [SerializeField] private Text count;
    [SerializeField] private Text reward;

    [SerializeField] private Image icon;
    [SerializeField] private GameObject rewardButton;
    [SerializeField] private GameObject collectedObject;
    [SerializeField] private GameObject progressObject;

    private ItemData _data;

    public void SetData(ItemData data)
    {
        _data = data;
        Set();
    }

    private void Set()
    {
        if (_data != null)
        {
            if(title)
                title.text = _data.Title;
            if(count)
                count.text = _data.values.current.ToString("00") + " / " + _data.max.ToString("00");
            if(reward)
                reward.text = _data.valueOfReward.ToString("00");

            if (icon)
                icon.sprite = _data.icon;

            // UpdateAchievements does not set this flag, so it is recomputed on every refresh.
            _data.values.isCompleted = _data.values.current >= _data.max;

            if(rewardButton)
                rewardButton.SetActive(_data.values.isCompleted && !_data.values.isRewadCollect);
            if(collectedObject)
                collectedObject.SetActive(_data.values.isCompleted && _data.values.isRewadCollect);
            if(progressObject)
                progressObject.SetActive(!_data.values.isCompleted);
        }
    }

    public void OnRewardCollectButton()
    {
        if (_data != null)
        {
            _data.values.isRewadCollect = true;
            Set();
            AchievementsManager.Instance.CompletedCount--;
            AchievementsManager.Instance.CollectedCount++;
            AchievementsManager.Instance.Save();
        }
    }

    void OnEnable()
    {
        Set();
    }
}
