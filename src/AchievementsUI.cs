/*
 * Builds the achievements screen with one AchievementItem per achievement under uiGroup. It then
 * asks the manager for totals and shows them as a fill bar with ratio text and a completed badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsUI : MonoBehaviour
{

    [SerializeField] private AchievementItem itemPrefab;
    [SerializeField] private Transform uiGroup;

    [Space]
    [Header(".............Progress............")]
    [SerializeField] private Image filler;
    [SerializeField] private Text ratioText;

    [Space]
    [Header(".............Count............")]
    [SerializeField] private GameObject completedCounter;

    private Text counterText;

    void Start()
    {
        // Items are created first because each one's refresh sets isCompleted, which
        // ShowStartDetail then counts.
        CreateItem();
        if (AchievementsManager.Instance)
        {
            AchievementsManager.Instance.ShowStartDetail(this);
        }
    }

    private void CreateItem()
    {
        if (AchievementsManager.Instance && itemPrefab)
        {
            foreach (ItemData item in AchievementsManager.Instance.data.gameAchievements)
            {
                AchievementItem newItem = Instantiate<AchievementItem>(itemPrefab, uiGroup);
                newItem.SetData(item);
                newItem.gameObject.transform.localScale = Vector3.one;
                newItem.gameObject.SetActive(true);

            }
        }
    }

    public void OnBackButtonClick()
    {
        Singleton<GameController>.Instance.MM_Controller.BackPressed();
    }

    public void ShowCollected(int no, int max)
    {
        // E.g. 4 collected of 10 fills 0.4 and shows "04 / 10".
        filler.fillAmount = (float)no / max;
        ratioText.text = no.ToString("00") + " / " + max.ToString("00");
    }

    public void ShowCompleted(int no)
    {
        // The badge's Text is found once and cached; the badge hides when nothing is waiting to be
        // collected.
        if (counterText == null)
        {
            counterText = completedCounter.GetComponentInChildren<Text>();
        }
        counterText.text = no.ToString("00");
        completedCounter.SetActive(no > 0);
    }
}
