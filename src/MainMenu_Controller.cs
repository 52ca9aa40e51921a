/*
 * Drives the main menu scene by switching which UI panels are active, setting the title text,
 * swapping background music and logging each screen to the ad manager. Start links this controller
 * to the shared GameController and ad manager, refreshes the cash display and may jump straight to
 * level selection. ButtonPress and BackPressed act as a small state machine over panel visibility,
 * with WeaponSelection.fromMenu deciding where back leads from the store and mission screens.
 * Purchases go through the ad manager, and flags saved in PlayerPrefs decide which purchase
 * buttons stay visible.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainMenu_Controller : MonoBehaviour
{
	/// <summary>
	/// Panels shown or hidden as screens change; methods call SetActive on them without null
	/// checks, so each must be assigned.
	/// </summary>
	public GameObject mainMenu;
	public GameObject store;
	public GameObject guns;
	public GameObject missions;
	public GameObject exit;
	public GameObject moreGames;
	public GameObject canvas;
	public GameObject settings;
	public GameObject achievements;
	public GameObject levelSelection;

	public GameObject dailyBonus;

	public GameObject loading;

	/// <summary>
	/// Shown together with the store and gun views, and hidden when moving to most other screens.
	/// </summary>
	public GameObject snipers3D;

	/// <summary>
	/// Hidden at start once UnlockAll is saved, and right after an unlock-all purchase succeeds.
	/// </summary>
	public GameObject unlockallButton;
	public GameObject removeAdsButton;

	public Text cashText;
	public Text screenName;

	// Start is called before the first frame update
	void Start()
	{
		// Guarded so the menu still works when no AdsManager instance exists.
		if (AdsManager.Instance)
		{
			AdsManager.Instance.SetCanvas(canvas);
		}

		// Stores this controller on the GameController singleton, which creates that singleton if
		// none exists yet.
		Singleton<GameController>.Instance.MM_Controller = this;

		UpdateCash();
		// Coming from a level's Next button, the menu opens on that mission's level selection.
		if (GameSceneController.nextLevelCheck)
		{
			GameSceneController.nextLevelCheck = false;
			mainMenu.SetActive(false);
			MissionSelectionPress(Constants.SelectedMissionMode);
		}
		// Time scale is global and carries over between scenes, so it is reset here to keep the
		// menu running at normal speed.
		Time.timeScale = 1;
		// Invoke looks the method up by name, so renaming GunInt would break this call without a
		// compiler error.
		Invoke("GunInt", 1f);

		// Unlock all also grants ad removal, so both purchase buttons are hidden. A missing key
		// does not match "true", so both buttons stay shown.
		if (PlayerPrefs.GetString("UnlockAll").Equals("true"))
		{
			unlockallButton.SetActive(false);
			removeAdsButton.SetActive(false);
		}
		if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
		{
			removeAdsButton.SetActive(false);
		}

		// The banner appears two seconds after the menu opens.
		Invoke("ShowBanner", 2f);
	}

	/// <summary>
	/// Switches to the menu banner and hides the secondary banners.
	/// </summary>
	void ShowBanner()
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.ShowMenuBanner();
			AdsManager.Instance.HideOtherBanners();
		}
	}

	/// <summary>
	/// Reads the saved total cash, which is 0 when it was never saved. It caches that value in
	/// Constants.currentCash and shows it.
	/// </summary>
	public void UpdateCash()
	{

		Constants.currentCash = PlayerPrefs.GetInt("TotalCash");

		cashText.text = Constants.currentCash.ToString();

	}

	/// <summary>
	/// Opens settings over the main menu, which stays active. BackPressed therefore checks settings
	/// before it treats a back press as exit.
	/// </summary>
	public void SettingsButton()
	{
		screenName.text = "SETTINGS";
		settings.SetActive(true);
		if (AdsManager.Instance)
		{
			AdsManager.Instance.ShowOtherBanners();
			AdsManager.Instance.OnSettingsScreen();
			AdsManager.Instance.SetEventLog("SettingsScreen");
		}
	}
	/// <summary>
	/// Closes settings and hides the extra banners that SettingsButton showed.
	/// </summary>
	public void SettingsBackBtn()
	{
		screenName.text = "MAIN MENU";
		settings.SetActive(false);
		if (AdsManager.Instance)
		{
			AdsManager.Instance.HideOtherBanners();
		}
	}
	/// <summary>
	/// Opens achievements over the main menu, with no ad or log call.
	/// </summary>
	public void AchievementsButton()
	{
		screenName.text = "ACHIEVEMENTS";
		achievements.SetActive(true);
	}
	public void DailyBonusButton()
	{
		screenName.text = "Daily Bonus";
		dailyBonus.SetActive(true);
		// Passes the collected count minus one, e.g. 3 gifts collected passes 2. With nothing
		// saved this passes 0, day 1.
		dailyBonus.GetComponent<DailyBonusUiController>().ShowButton(Mathf.Max(PlayerPrefs.GetInt("CurrentGiftCollected")-1, 0));
	}
	/// <summary>
	/// Handles menu buttons by a name string set on the UI. Every press plays the click sound when
	/// sound is on. An unrecognised name does nothing else.
	/// </summary>
	public void ButtonPress(string name)
	{
		if (SoundControl.isSoundOn())
		{
			Singleton<GameController>.Instance.soundControl.mainMenuSoundManager.PlayOneShot(Singleton<GameController>.Instance.soundControl.buttonClickSound);
		}
		switch (name)
		{
			// Play opens mission selection but leaves WeaponSelection.fromMenu unchanged, so back
			// from missions can still lead to the store.
			case "Play":
				screenName.text = "MISSION SELECTION";
				missions.SetActive(true);
				mainMenu.SetActive(false);
				store.SetActive(false);
				snipers3D.SetActive(false);
				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("MissionSelectionScreen");
				}

				break;

			// Home restores the main menu, hides the other top-level panels and clears fromMenu.
			case "Home":

				screenName.text = "MAIN MENU";
				Singleton<GameController>.Instance.soundControl.mainMenuMusicManager.clip = Singleton<GameController>.Instance.soundControl.homeMusic;
				if (SoundControl.isMusicOn())
				{
					Singleton<GameController>.Instance.soundControl.mainMenuMusicManager.Play();
				}

				mainMenu.SetActive(true);
				store.SetActive(false);
				snipers3D.SetActive(false);
				missions.SetActive(false);
				levelSelection.SetActive(false);
				WeaponSelection.fromMenu = false;

				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("MainMenuScreen");
				}
				break;

			// Setting fromMenu makes a back press from the store return to the main menu instead
			// of level selection.
			case "Store":
				screenName.text = "WEAPON SELECTION";
				Singleton<GameController>.Instance.soundControl.mainMenuMusicManager.clip = Singleton<GameController>.Instance.soundControl.storeMusic;
				if (SoundControl.isMusicOn())
				{
					Singleton<GameController>.Instance.soundControl.mainMenuMusicManager.Play();
				}

				WeaponSelection.fromMenu = true;

				mainMenu.SetActive(false);
				store.SetActive(true);
				snipers3D.SetActive(true);
				missions.SetActive(false);
				guns.SetActive(true);

				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("WeaponSelectionScreen");
				}
				break;

			case "Mission":
				screenName.text = "MISSION SELECTION";
				Singleton<GameController>.Instance.soundControl.mainMenuMusicManager.clip = Singleton<GameController>.Instance.soundControl.missionSelectionMusic;

				if (SoundControl.isMusicOn())
				{
					Singleton<GameController>.Instance.soundControl.mainMenuMusicManager.Play();
				}

				mainMenu.SetActive(false);
				store.SetActive(false);
				snipers3D.SetActive(false);
				missions.SetActive(true);

				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("MissionSelectionScreen");
				}
				break;
			// Guns shows the gun view and the 3D preview without hiding any other panel.
			case "Guns":
				guns.SetActive(true);
				snipers3D.SetActive(true);
				break;

			// Logs the exit and then kills the process at once, so the break is never reached.
			case "YesExit":
				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("GameExit");
				}
				System.Diagnostics.Process.GetCurrentProcess().Kill();
				break;

			// Cancels the exit: hides the prompt and the extra banners, and restores the main
			// menu.
			case "NoExit":
				if (AdsManager.Instance)
				{
					AdsManager.Instance.HideOtherBanners();
				}
				exit.SetActive(false);
				mainMenu.SetActive(true);
				break;       

			case "MoreGames":
				moreGames.SetActive(true);

				if (AdsManager.Instance)
				{
					AdsManager.Instance.OnMoreGames();
					AdsManager.Instance.SetEventLog("MoreGamesScreen");
				}
				break;

			case "MoreGamesBack":
				moreGames.SetActive(false);
				break;

			// Share does nothing beyond the click sound.
			case "Share":
				break;
			// Opens the developer's store page and closes the more-games prompt.
			case "YesMoreGames":
				Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
				moreGames.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Routes a back action by checking panels in a fixed order. The first matching panel decides
	/// the step, so the order matters when panels overlap.
	/// </summary>
	public void BackPressed()
	{
		if (SoundControl.isSoundOn())
		{
			Singleton<GameController>.Instance.soundControl.mainMenuSoundManager.PlayOneShot(Singleton<GameController>.Instance.soundControl.buttonClickSound);
		}

		// The exit prompt appears only when the main menu shows with none of its overlays open.
		// Otherwise the overlay branches below close the overlay instead.
		if (mainMenu.activeSelf && !settings.activeSelf && !achievements.activeSelf && !dailyBonus.activeSelf)
		{
			mainMenu.SetActive(false);
			exit.SetActive(true);
			snipers3D.SetActive(false);
			if (AdsManager.Instance)
			{
				AdsManager.Instance.ShowOtherBanners();
				AdsManager.Instance.OnExitScreen();
				AdsManager.Instance.SetEventLog("ExitScreen");
			}
		}


		else if (missions.activeSelf)
		{
			// While fromMenu is set, back goes to weapon selection; otherwise it goes to the main
			// menu.
			if (WeaponSelection.fromMenu)
			{
				screenName.text = "WEAPON SELECTION";
				Singleton<GameController>.Instance.soundControl.mainMenuMusicManager.clip = Singleton<GameController>.Instance.soundControl.storeMusic;
				if (SoundControl.isMusicOn())
				{
					Singleton<GameController>.Instance.soundControl.mainMenuMusicManager.Play();
				}

				mainMenu.SetActive(false);
				store.SetActive(true);
				snipers3D.SetActive(true);
				missions.SetActive(false);
				guns.SetActive(true);

				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("WeaponSelectionScreen");
				}
			}
			else
			{
				screenName.text = "MAIN MENU";
				mainMenu.SetActive(true);
				missions.SetActive(false);
				snipers3D.SetActive(false);

				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("MainMenuScreen");
				}
			}

		}
		else if (levelSelection.activeSelf)
		{
			screenName.text = "MISSION SELECTION";
			missions.SetActive(true);
			levelSelection.SetActive(false);
			snipers3D.SetActive(false);

			if (AdsManager.Instance)
			{
				AdsManager.Instance.SetEventLog("MissionSelectionScreen");
			}
		}
		else if (store.activeSelf)
		{
			// A store reached from the menu returns to the menu; otherwise back goes to level
			// selection. Either way fromMenu is cleared below.
			if (WeaponSelection.fromMenu)
			{
				screenName.text = "MAIN MENU";
				mainMenu.SetActive(true);
				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("MainMenuScreen");
				}
			}
			else
			{
				screenName.text = "LEVEL SELECTION";
				levelSelection.SetActive(true);
				if (AdsManager.Instance)
				{
					AdsManager.Instance.SetEventLog("LevelSelectionScreen");
				}
			}

			WeaponSelection.fromMenu = false;
			store.SetActive(false);
			snipers3D.SetActive(false);
		}
		else if (settings.activeSelf)
		{
			screenName.text = "MAIN MENU";
			mainMenu.SetActive(true);
			settings.SetActive(false);
			snipers3D.SetActive(false);

			if (AdsManager.Instance)
			{
				AdsManager.Instance.SetEventLog("MainMenuScreen");
			}
		}
		else if (achievements.activeSelf)
		{
			screenName.text = "MAIN MENU";
			mainMenu.SetActive(true);
			achievements.SetActive(false);
			snipers3D.SetActive(false);

			if (AdsManager.Instance)
			{
				AdsManager.Instance.SetEventLog("MainMenuScreen");
			}
		}
		else if (dailyBonus.activeSelf)
		{
			// The main menu stays active under the daily bonus panel, so only the panel is hidden.
			screenName.text = "MAIN MENU";
			dailyBonus.SetActive(false);
			snipers3D.SetActive(false);
			if (AdsManager.Instance)
			{
				AdsManager.Instance.SetEventLog("MainMenuScreen");
			}
		}
	}

	public void PrivacyPolicy()
	{
		Application.OpenURL("https://sites.google.com/view/talvalor/privacy-policy");
		if (AdsManager.Instance)
		{
			AdsManager.Instance.SetEventLog("PrivacyPolicy");
		}
	}

	/// <summary>
	/// Subscribes before purchasing so the handler is in place even if the result arrives during
	/// the call. The handler then removes itself.
	/// </summary>
	public void RemoveAds()
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
			AdsManager.Instance.PurchaseProduct("remove_ads");
		}
	}

	public void UnlockAll()
	{
		if (AdsManager.Instance)
		{
			AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
			AdsManager.Instance.PurchaseProduct("unlock_all");
		}
	}

	/// <summary>
	/// Runs on every purchase result, success or failure, and unsubscribes itself at the end. A
	/// successful unlock all also saves ad removal and the four gun keys.
	/// </summary>
	private void Instance_OnItemPurchased(bool _result, string _productID)
	{
		if (_productID == "remove_ads" && _result)
		{
			PlayerPrefs.SetString("RemoveAds", "true");
			AdsManager.Instance.SetEventLog("RemoveAdsPurchased");
		}

		if (_productID == "unlock_all" && _result)
		{
			// Saved as the string "true", which matches the checks in Start.
			PlayerPrefs.SetString("UnlockAll", "true");
			PlayerPrefs.SetString("RemoveAds", "true");
			PlayerPrefs.SetString("Gun1", "true");
			PlayerPrefs.SetString("Gun2", "true");
			PlayerPrefs.SetString("Gun3", "true");
			PlayerPrefs.SetString("Gun4", "true");
			unlockallButton.SetActive(false);
			AdsManager.Instance.SetEventLog("UnlockAllPurchased");

		}

		AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
	}

	/// <summary>
	/// Opens level selection for mission nbr and saves it in Constants.SelectedMissionMode. Start
	/// passes that saved value back in after a Next press.
	/// </summary>
	public void MissionSelectionPress(int nbr)
	{
		if (SoundControl.isSoundOn())
		{
			Singleton<GameController>.Instance.soundControl.mainMenuSoundManager.PlayOneShot(Singleton<GameController>.Instance.soundControl.buttonClickSound);
		}
		screenName.text = "LEVEL SELECTION";
		Constants.SelectedMissionMode = nbr;
		levelSelection.SetActive(true);
		missions.SetActive(false);

		if (AdsManager.Instance)
		{
			AdsManager.Instance.SetEventLog("LevelSelectionScreen");
		}
	}

	/// <summary>
	/// Opens this app's store listing, built from the application identifier.
	/// </summary>
	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
		if (AdsManager.Instance)
		{
			AdsManager.Instance.SetEventLog("RateUsClicked");
		}
	}
}
