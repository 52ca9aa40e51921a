using System;
using UnityEngine;

/// <summary>
/// Counts the daily gifts collected in "CurrentGiftCollected" and keeps when the last one was taken.
/// When the menu starts and a gift is due, opens the bonus panel on the due day.
/// </summary>
public class CheckDailyBonuns : MonoBehaviour {

	public GameObject dailyBonusPanel;

	void Start () {
		// A gift is due when none was ever collected or a day has passed since the last one.
		if (!PlayerPrefs.HasKey("LastGiftCollectedTime") || DateTime.Now >= new DateTime(long.Parse(PlayerPrefs.GetString("LastGiftCollectedTime"))).AddDays(1)) {
			// The week done, the next due gift is day 1 again.
			if (CurrentGiftStatus() == 7) {
				PlayerPrefs.SetInt("CurrentGiftCollected", 0);
			}
			dailyBonusPanel.SetActive(true);
			dailyBonusPanel.GetComponent<DailyBonusUiController>().ActiveRewardImage();
		}
	}

	public int CurrentGiftStatus() {
		return PlayerPrefs.GetInt("CurrentGiftCollected");
	}

	/// <summary>
	/// Pays the amount into TotalCash and counts the day; after the seventh gift the count stays 7, so
	/// the panel shows the week collected, until Start finds the next gift due.
	/// </summary>
	public void RewardCollected(int amount) {
		PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + amount);
		Singleton<GameController>.Instance.MM_Controller.UpdateCash();
		PlayerPrefs.SetInt("CurrentGiftCollected", CurrentGiftStatus() + 1);
		PlayerPrefs.SetString("LastGiftCollectedTime", DateTime.Now.Ticks.ToString());
	}
}
