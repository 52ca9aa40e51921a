/*
 * Runs the level-selection screen, showing the night, day or snow panel for
 * Constants.SelectedMissionMode and enabling that mode's level buttons. Progress lives in
 * PlayerPrefs under "MissionMode_" plus the mode number, which holds how many levels, counted from
 * the first, are unlocked. Initialize and CheckToUpdateLevelsUnlock turn that count into button
 * states. The static SetTotalUnlockLevels raises the count after a level is finished. LevelsClick
 * either loads the gameplay scene or hands over to weapon selection, depending on
 * WeaponSelection.fromMenu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// One entry per mission mode, indexed by Constants.SelectedMissionMode, each holding that
    /// mode's level buttons in play order.
    /// </summary>
    [Serializable]
    public class Missions
    {
        public GameObject[] levels;
    }

    public Missions[] missions;

    public GameObject nightMissions;
    public GameObject snowMissions;
    public GameObject dayMissions;


    // Start is called before the first frame update
    void Start()
    {
        // The "InitialSettings" key marks that all three modes already got their starting count of
        // one unlocked level, so this block runs once per install.
        if (!PlayerPrefs.HasKey("InitialSettings"))
        {
            PlayerPrefs.SetString("InitialSettings", "true");

            PlayerPrefs.SetInt("MissionMode_" + 0, 1);
            PlayerPrefs.SetInt("MissionMode_" + 1, 1);
            PlayerPrefs.SetInt("MissionMode_" + 2, 1);
        }
        CheckToUpdateLevelsUnlock();
    }

    /// <summary>
    /// Shows only the panel for the selected mode (0 night, 1 day, 2 snow); any other value leaves
    /// all three hidden. Unity calls OnEnable before Start on first activation, so Initialize here
    /// can create the current mode's key before Start's first-run block.
    /// </summary>
    private void OnEnable()
    {
        snowMissions.SetActive(false);
        nightMissions.SetActive(false);
        dayMissions.SetActive(false);

        if (Constants.SelectedMissionMode == 0)
        {
            nightMissions.SetActive(true);
        }
        else if (Constants.SelectedMissionMode == 1)
        {
            dayMissions.SetActive(true);
        }
        else if (Constants.SelectedMissionMode == 2)
        {
            snowMissions.SetActive(true);
        }
        Initialize();
    }

    /// <summary>
    /// Creates the mode's count as 1 if it is missing, then enables button i only when i is below
    /// the stored count; for example, a count of 3 enables buttons 0, 1 and 2 and disables the
    /// rest.
    /// </summary>
    void Initialize()
    {
        if (!PlayerPrefs.HasKey("MissionMode_" + Constants.SelectedMissionMode))
            PlayerPrefs.SetInt("MissionMode_" + Constants.SelectedMissionMode, 1);

        for (int i = 0; i < (missions[Constants.SelectedMissionMode].levels.Length); i++)
            if (i < PlayerPrefs.GetInt("MissionMode_" + Constants.SelectedMissionMode))
                missions[Constants.SelectedMissionMode].levels[i].GetComponent<Button>().interactable = true;
            else
                missions[Constants.SelectedMissionMode].levels[i].GetComponent<Button>().interactable = false;
    }

    public static int GetTotalUnlockLevels()
    {
        return PlayerPrefs.GetInt("MissionMode_" + Constants.SelectedMissionMode);
    }

    /// <summary>
    /// Raises the count only when the finished level is the highest unlocked one. With a count of
    /// 3, finishing level 2 gives 2 + 1 == 3 and stores 4, while replaying level 1 changes nothing.
    /// The level-index limits cap the count at 11 for modes 0 and 1 and at 6 for mode 2.
    /// </summary>
    public static void SetTotalUnlockLevels()
    {
        if (Constants.SelectedMissionMode == 0 && Constants.SelectedLevel < 10 && Constants.SelectedLevel + 1 == GetTotalUnlockLevels())
        {
            int lvl = GetTotalUnlockLevels();

            print("Unlocked Levels before MissionMode_" + Constants.SelectedMissionMode + " " + lvl);
            lvl += 1;
            PlayerPrefs.SetInt("MissionMode_" + Constants.SelectedMissionMode, lvl);
            print("Unlocked Levels after MissionMode_" + Constants.SelectedMissionMode + " " + lvl);
        }
        else if (Constants.SelectedMissionMode == 1 && Constants.SelectedLevel < 10 && Constants.SelectedLevel + 1 == GetTotalUnlockLevels())
        {
            int lvl = GetTotalUnlockLevels();

            print("Unlocked Levels before MissionMode_" + Constants.SelectedMissionMode + " " + lvl);
            lvl += 1;
            PlayerPrefs.SetInt("MissionMode_" + Constants.SelectedMissionMode, lvl);
            print("Unlocked Levels after MissionMode_" + Constants.SelectedMissionMode + " " + lvl);
        }
        else if (Constants.SelectedMissionMode == 2 && Constants.SelectedLevel < 5 && Constants.SelectedLevel + 1 == GetTotalUnlockLevels())
        {
            int lvl = GetTotalUnlockLevels();

            print("Unlocked Levels before MissionMode_" + Constants.SelectedMissionMode + " " + lvl);
            lvl += 1;
            PlayerPrefs.SetInt("MissionMode_" + Constants.SelectedMissionMode, lvl);
            print("Unlocked Levels after MissionMode_" + Constants.SelectedMissionMode + " " + lvl);
        }
    }

    /// <summary>
    /// Disables every button, then enables the first count buttons. The second loop indexes by the
    /// stored count, so that count must not exceed the mode's number of level buttons.
    /// </summary>
    public void CheckToUpdateLevelsUnlock()
    {
        Initialize();
        int levels = 0;
        for (int i = 0; i < (missions[Constants.SelectedMissionMode].levels.Length); i++)
        {
            missions[Constants.SelectedMissionMode].levels[i].GetComponent<Button>().interactable = false;
        }
        levels = GetTotalUnlockLevels();
        for (int i = 0; i < levels; i++)
        {
            missions[Constants.SelectedMissionMode].levels[i].GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// When fromMenu is set, the weapon was chosen first, so a click loads the mode's gameplay
    /// scene right away. Otherwise it records the level and opens weapon selection, whose
    /// SelectButton later loads the scene. Only this second branch stores val.
    /// </summary>
    public void LevelsClick(int val)
    {
        if (WeaponSelection.fromMenu)
        {
            GameController.Instance.MM_Controller.loading.SetActive(true);
            if (Constants.SelectedMissionMode == 0)
            {
                GameController.Instance.MM_Controller.loading.GetComponent<Loading>().LoadScene("Gameplay");
            }
            else if (Constants.SelectedMissionMode == 1)
            {
                GameController.Instance.MM_Controller.loading.GetComponent<Loading>().LoadScene("Gameplay2");
            }
            else if (Constants.SelectedMissionMode == 2)
            {
                GameController.Instance.MM_Controller.loading.GetComponent<Loading>().LoadScene("Gameplay3");
            }

            if (AdsManager.Instance)
            {
                AdsManager.Instance.ShowOtherBanners();
                AdsManager.Instance.OnLoading();
            }
        }
        else
        {
            GameController.Instance.MM_Controller.screenName.text = "WEAPON SELECTION";
            Constants.SelectedLevel = val;
            GameController.Instance.MM_Controller.snipers3D.SetActive(true);
            GameController.Instance.MM_Controller.store.SetActive(true);
            if (AdsManager.Instance)
                AdsManager.Instance.SetEventLog("WeaponSelectionScreen");
        }
        // Cleared on every click so the flag holds for a single pass through the screens.
        WeaponSelection.fromMenu = false;
        gameObject.SetActive(false);
    }

}
