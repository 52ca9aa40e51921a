/*
 * Static global values: cash pref key, current cash, selected mission mode, level and gun.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

    public const string cashPref = "TotalCash";
    public static int currentCash = 0;

    public static int SelectedMissionMode = 0;

    public static int SelectedLevel = 0;

    public static int selectedGun = 0;
}
