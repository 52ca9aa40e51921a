/*
 * Drives a seven-day daily bonus panel and reads the claim status from a CheckDailyBonuns found in
 * the scene. Each RewardImages entry expects its amount Text as child 0 and a Button as child 1,
 * whose child 0 Text is its label. On enable every entry is hidden and labelled with its amount,
 * and claimed days get a disabled COLLECTED button. Each day's collect method hands its amount to
 * CheckDailyBonuns, locks that button, and plays a coin effect and sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DailyBonusUiController : MonoBehaviour {

    private CheckDailyBonuns refCheckDailyBonus;
    public List<GameObject> RewardImages;
    public List<int> RewardAmount;
    public GameObject CoinsEffect;
    public AudioClip CoinSound;

    void OnEnable() {
        // The lookup runs on every enable; if none is found, every entry stays hidden.
        refCheckDailyBonus = FindObjectOfType<CheckDailyBonuns>();
        // Both lists need at least seven entries, indexed by day minus one.
        for (int i = 0; i < 7; i++) {
            RewardImages[i].gameObject.SetActive(false);
            RewardImages[i].gameObject.transform.GetChild(0).GetComponent<Text>().text = RewardAmount[i].ToString();
        }

        if (refCheckDailyBonus != null) {
            int currentStatus = refCheckDailyBonus.CurrentGiftStatus();

            for (int i = 0; i < 7; i++) {
                RewardImages[i].gameObject.SetActive(false);
                RewardImages[i].gameObject.transform.GetChild(0).GetComponent<Text>().text = RewardAmount[i].ToString();
            }

            // The status is treated as a count of claimed days: 3 marks days 1 to 3 as collected,
            // while 0 reveals only day 1.
            if (currentStatus != 0) {
                for (int i = 0; i < currentStatus; i++) {
                    RewardImages[i].gameObject.transform.GetChild(1).GetComponent<Button>().interactable = false;
                    RewardImages[i].gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "COLLECTED";
                }
            } else {
                RewardImages[0].gameObject.SetActive(true);
            }
        }
    }

    public void ShowButton(int index) {
        // Reveals one entry by zero-based index without changing its label.
        RewardImages[index].SetActive(true);
    }

    public void ClosePress() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Day N pays RewardAmount[N - 1] and locks entry N - 1; days 2 to 7 repeat this with their own
    /// index.
    /// </summary>
    public void RewardCollected_Day1() {
        refCheckDailyBonus.RewardCollected(RewardAmount[0]);
        RewardImages[0].gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "COLLECTED";
        RewardImages[0].gameObject.transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
        ShowCoins_Effect_And_Sound();
    }

    public void RewardCollected_Day2() {
        refCheckDailyBonus.RewardCollected(RewardAmount[1]);
        RewardImages[1].gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "COLLECTED";
        RewardImages[1].gameObject.transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
        ShowCoins_Effect_And_Sound();
    }

    public void RewardCollected_Day3() {
        refCheckDailyBonus.RewardCollected(RewardAmount[2]);
        RewardImages[2].gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "COLLECTED";
        RewardImages[2].gameObject.transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
        ShowCoins_Effect_And_Sound();
    }

    public void RewardCollected_Day4() {
        refCheckDailyBonus.RewardCollected(RewardAmount[3]);
        RewardImages[3].gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "COLLECTED";
        RewardImages[3].gameObject.transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
        ShowCoins_Effect_And_Sound();
    }

    public void RewardCollected_Day5() {
        refCheckDailyBonus.RewardCollected(RewardAmount[4]);
        RewardImages[4].gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "COLLECTED";
        RewardImages[4].gameObject.transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
        ShowCoins_Effect_And_Sound();
    }

    public void RewardCollected_Day6() {
        refCheckDailyBonus.RewardCollected(RewardAmount[5]);
        RewardImages[5].gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "COLLECTED";
        RewardImages[5].gameObject.transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
        ShowCoins_Effect_And_Sound();
    }


    public void RewardCollected_Day7() {
        refCheckDailyBonus.RewardCollected(RewardAmount[6]);
        RewardImages[6].gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "COLLECTED";
        RewardImages[6].gameObject.transform.GetChild(1).transform.GetComponent<Button>().interactable = false;
        ShowCoins_Effect_And_Sound();
    }

    public void ShowCoins_Effect_And_Sound() {
        // The effect is parented to the main menu controller and destroyed after 2 seconds; the
        // clip plays at the main camera's position.
        GameObject CE = Instantiate(CoinsEffect, transform.position, Quaternion.identity);
        CE.transform.SetParent(Singleton<GameController>.Instance.MM_Controller.transform);
        AudioSource.PlayClipAtPoint(CoinSound, Camera.main.transform.position);
        Destroy(CE, 2.0f);
    }

    /// <summary>
    /// Reveals the entry after the claimed ones, e.g. status 2 shows index 2, the third day.
    /// </summary>
    public void ActiveRewardImage() {
        int currentStatus = refCheckDailyBonus.CurrentGiftStatus();
        RewardImages[currentStatus].gameObject.SetActive(true);
    }
}
