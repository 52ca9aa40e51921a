/*
 * Drives the weapon-selection screen: it shows one gun and its specs at a time, marks which guns
 * are owned, and lets the player buy a gun with saved cash or through an in-app purchase.
 * Ownership is stored in PlayerPrefs as "Gun" plus the index set to "true", and cash as
 * "TotalCash". DisplayGun redraws the whole screen after every change of selection or ownership.
 * SelectButton then continues to mission selection or loads gameplay, using the static fromMenu
 * flag shared with LevelSelection.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelection : MonoBehaviour
{
    int currentGun;

    /// <summary>
    /// guns, gunSpecs, gunButtons, priceTexts and gunPrices are parallel arrays indexed by gun
    /// number; each needs at least guns.Length entries.
    /// </summary>
    public GameObject[] guns;
    public GameObject[] gunSpecs;

    public GameObject buyButton;
    public GameObject selectButton;
    public Image[] gunButtons;
    public int[] gunPrices;

    public Text[] priceTexts;
    public GameObject inappPopup;
    public Text cashText;
    
    /// <summary>
    /// True when weapon selection comes before mission selection. LevelSelection.LevelsClick clears
    /// it.
    /// </summary>
    public static bool fromMenu = false;

    void Awake()
    {
        // On first run gun 0 is marked owned, so at least one gun can always be selected.
        if (!PlayerPrefs.HasKey("Gun0Unlocked"))
        {
            PlayerPrefs.SetString("Gun0Unlocked", "true");
            PlayerPrefs.SetString("Gun0", "true");
        }
        Constants.selectedGun = currentGun = 0;
    }

    private void OnEnable()
    {
        cashText.text = PlayerPrefs.GetInt("TotalCash").ToString();
        DisplayGun();
    }

    /// <summary>
    /// Hides every gun and spec, and shows child 3 of each unowned gun's button with its price. It
    /// then shows the current gun, its specs and child 2 of its button, and chooses the select or
    /// buy button by ownership.
    /// </summary>
    void DisplayGun()
    {
        for (int i = 0; i < (guns.Length); i++)
        {
            guns[i].SetActive(false);
            gunSpecs[i].SetActive(false);
            gunButtons[i].transform.GetChild(2).gameObject.SetActive(false);

            if (!PlayerPrefs.GetString("Gun" + i).Equals("true"))
            {
                gunButtons[i].transform.GetChild(3).gameObject.SetActive(true);
                priceTexts[i].text = gunPrices[i].ToString();
            }
            else
            {
                gunButtons[i].transform.GetChild(3).gameObject.SetActive(false);
            }
        }

        guns[currentGun].SetActive(true);
        gunButtons[currentGun].transform.GetChild(2).gameObject.SetActive(true);
        gunSpecs[currentGun].SetActive(true);

        if (PlayerPrefs.GetString("Gun" + currentGun).Equals("true"))
        {
            gunButtons[currentGun].transform.GetChild(3).gameObject.SetActive(false);
            selectButton.SetActive(true);
            buyButton.SetActive(false);
        }
        else
        {
            gunButtons[currentGun].transform.GetChild(3).gameObject.SetActive(true);
            priceTexts[currentGun].text = gunPrices[currentGun].ToString();
            selectButton.SetActive(false);
            buyButton.SetActive(true);
        }
    }

    public void ShowGunButton(int index)
    {
        currentGun = index;
        DisplayGun();
    }

    /// <summary>
    /// Pays in cash when there is enough; for example, 5000 cash and a price of 3000 leave 2000
    /// after UnlockGun. Otherwise it hides the 3D view and opens the in-app popup.
    /// </summary>
    public void BuyGun()
    {
        if (PlayerPrefs.GetInt("TotalCash") >= gunPrices[currentGun])
        {
            UnlockGun();
        }
        else
        {
            GameController.Instance.MM_Controller.snipers3D.SetActive(false);
            inappPopup.SetActive(true);
        }
    }

    void UnlockGun()
    {
        PlayerPrefs.SetString("Gun" + currentGun, "true");
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - gunPrices[currentGun]);
        Constants.currentCash = PlayerPrefs.GetInt("TotalCash");
        cashText.text = Constants.currentCash.ToString();
        GameController.Instance.MM_Controller.UpdateCash();
        DisplayGun();
    }

    public void YesInApp()
    {

        if (AdsManager.Instance)
        {
            // Subscribes before buying so the result reaches Instance_OnItemPurchased. The product
            // id comes from currentGun, so gun 2 gives "gun_2".
            AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;

            AdsManager.Instance.PurchaseProduct("gun_" + currentGun);
        }

        inappPopup.SetActive(false);
        GameController.Instance.MM_Controller.snipers3D.SetActive(true);
    }

    public void NoInApp()
    {

        GameController.Instance.MM_Controller.snipers3D.SetActive(true);
        inappPopup.SetActive(false);
    }

    /// <summary>
    /// Grants the gun held in currentGun when the callback arrives, and only for ids gun_1 to
    /// gun_4. Whatever the outcome, it redraws and then unsubscribes, so one purchase triggers the
    /// handler once.
    /// </summary>
    private void Instance_OnItemPurchased(bool _result, string _productID)
    {
        if (_result)
        {
            if (_productID == "gun_1" || _productID == "gun_2" || _productID == "gun_3" || _productID == "gun_4")
            {
                PlayerPrefs.SetString("Gun" + currentGun, "true");
            }
        }
        DisplayGun();

        AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
    }

    /// <summary>
    /// Saves the choice. If the player came from the menu, mission selection comes next; otherwise
    /// the level is already chosen, so the mode's scene loads (modes 0, 1 and 2 map to Gameplay,
    /// Gameplay2 and Gameplay3).
    /// </summary>
    public void SelectButton()
    {
        GameController.Instance.MM_Controller.snipers3D.SetActive(false);
        Constants.selectedGun = currentGun;
        
        if (fromMenu)
        {
            GameController.Instance.MM_Controller.screenName.text = "MISSION SELECTION";
            GameController.Instance.MM_Controller.missions.SetActive(true);
            if (AdsManager.Instance)
                AdsManager.Instance.SetEventLog("MissionSelectionScreen");
        }
        else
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
        gameObject.SetActive(false);
    }
}
