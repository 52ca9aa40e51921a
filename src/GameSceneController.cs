/*
 * Runs the gameplay scene's flow and UI. Each frame it watches isLevelFailed and isLevelComplete,
 * which are set by enemies, the level timer or a civilian kill. Each flag starts a timed sequence
 * that shows a result panel, plays music, saves cash to PlayerPrefs, notifies AdsManager and
 * finally freezes time. ButtonPress handles buttons by name to pause, resume, reload or leave the
 * scene. The objective dialogue button hands control from the objective camera to the player and
 * activates only the selected level's objects.
 */
using MoreMountains.NiceVibrations;
using MoreMountains.Tools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameSceneController : MonoBehaviour
{
    public GameObject LevelFailedDia;
    public GameObject levelComplete;
    public GameObject doubleRewardButton;
    public GameObject adNotAvailable;
    public bool isLevelFailed = false;
    public bool isLevelComplete = false;
    public Transform mainPlayer;
    public Text cashText;
    public Text headShotText;
    float CurrnetEarnGold;
    float CurrnetEarnScore;
    public GameObject PauseDia;

    /// <summary>
    /// Static so the value outlives the scene load that follows the Next button.
    /// </summary>
    public static bool nextLevelCheck;
    public GameObject ObjectiveDia;
    public GameObject UIHud;

    public GameObject levelLoadFadeObj;
    public GameObject levelObjects;

    public Text levelfainedHintDetail;
    public AutoTyping autoTyping;

    public AudioSource GameplayMusic;
    public AudioSource gamePlaySounds;
    public AudioClip buttonPressSound;
    public AudioClip typingSound;
    public AudioClip levelCompleteMusic;
    public AudioClip LevelFailedMusic;

    public GameObject  Canvas;

    int ramdonCheck = 0;
    int once, once1, once2;
    int score = 0;


    
    public Slider fovSlider;
    public Text SliderText;
    float temp;


    void Start()
    {
        Singleton<GameController>.Instance.GS_Controller = this;
        if (SoundControl.isMusicOn())
        {
            GameplayMusic.Play();
        }
        else
        {
            GameplayMusic.Stop();
        }


        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetCanvas(Canvas);
            // Event names combine mission and level indices, for example MissionStart_1_Level_3
            // for mission 1, level 3.
            AdsManager.Instance.SetEventLog("MissionStart_" + Constants.SelectedMissionMode + "_" + "Level_" + Constants.SelectedLevel);
           
        }

    }
    void Update()
    {

        // Each flag is cleared right after its sequence starts, so a set flag triggers the
        // sequence once rather than every frame.
        if (!isLevelFailed && !isLevelComplete)
            return;

        if (isLevelFailed)
        {
            LevelFailed(0f);

            isLevelFailed = false;
        }


        if (isLevelComplete)
        {
            StartCoroutine(LevelCompleted());

            isLevelComplete = false;
        }







    }

    public void LevelFailed(float sec)
    {
        StartCoroutine(LevelFailedIE(sec));


    }

    /// <summary>
    /// Shows the failure panel and a hint, waits 1.5 seconds, tells AdsManager, then sets timeScale
    /// to 0. The freeze comes last because WaitForSeconds runs on scaled time and would never
    /// finish once time is stopped.
    /// </summary>
    IEnumerator LevelFailedIE(float sec)
    {
        yield return new WaitForSeconds(sec);
        LevelFailedDia.SetActive(true);
        if (SoundControl.isMusicOn())
        {
            GameplayMusic.PlayOneShot(LevelFailedMusic);
        }
        // The nested loops only locate the selected mission and level, so the hint is
        // mission[SelectedMissionMode].levelHintText[SelectedLevel]. Nothing is set if either
        // index is out of range.
        for (int i = 0; i < Singleton<GameController>.Instance.L_Manager.mission.Length; i++)
        {

            if (i == Constants.SelectedMissionMode)
            {

                for (int j = 0; j < Singleton<GameController>.Instance.L_Manager.mission[i].Level.Length; j++)
                {

                    if (j == Constants.SelectedLevel)
                    {
                        // A civilian kill replaces the level hint and clears the shared flag, so
                        // the next failure shows the normal hint.
                        if (RoumerWalk.isInnoscent)
                        {
                            levelfainedHintDetail.text = "Oh that's a civilian...! Don't shoot civilians, Kill the Terrorists";
                            RoumerWalk.isInnoscent = false;
                        }

                        else
                        {
                            levelfainedHintDetail.text = Singleton<GameController>.Instance.L_Manager.mission[i].levelHintText[j];
                        }

                    }

                }

            }
        }
        yield return new WaitForSeconds(1.5f);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameFail();
            AdsManager.Instance.SetEventLog("GameFailed_"+ Constants.SelectedMissionMode + "_" + "Level_" + Constants.SelectedLevel);
        }

        Time.timeScale = 0f;
    }
    /// <summary>
    /// Waits 2.5 seconds and shows the completion panel. The double-reward button is offered only
    /// when a rewarded video is ready. The score is then credited, and time is frozen after the
    /// pop-ups and the completion event.
    /// </summary>
    IEnumerator LevelCompleted()
    {

        int missionUnlock = PlayerPrefs.GetInt("MissionUnlock");







        yield return new WaitForSeconds(2.5f);
        levelComplete.SetActive(true);

        if (AdsManager.Instance && AdsManager.Instance.HasRewardedVideo())
        {
            doubleRewardButton.SetActive(true);
        }
        else
        {
            doubleRewardButton.SetActive(false);
        }

        if (SoundControl.isMusicOn())
        {
            GameplayMusic.PlayOneShot(levelCompleteMusic);
            // The completion clip plays as a one-shot over the restarted gameplay music on the
            // same source.
            GameplayMusic.Play();
        }
        yield return new WaitForSeconds(0.2f);

        cashText.text = Singleton<GameController>.Instance.levelControl.levelScore.ToString();
        // The level score is added to the saved total; for example, 500 stored plus 120 earned
        // saves 620.
        Constants.currentCash = PlayerPrefs.GetInt("TotalCash") + Singleton<GameController>.Instance.levelControl.levelScore;
        PlayerPrefs.SetInt("TotalCash", Constants.currentCash);
        LevelSelection.SetTotalUnlockLevels();

        if (AdsManager.Instance)
        {

            // Even level indices (0, 2, 4) get the rate-us pop-up and odd ones get the remove-ads
            // pop-up.
            if (Constants.SelectedLevel % 2 == 0)
            {
               
               AdsManager.Instance.ShowRateUsPopUp();

            }
            if (Constants.SelectedLevel % 2 == 1)
            {
                AdsManager.Instance.ShowRemoveAdsPopUp();
            }
        }

        yield return new WaitForSeconds(1.2f);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetEventLog("GameComplete_"+ Constants.SelectedMissionMode + "_" + "Level_" + Constants.SelectedLevel);
            AdsManager.Instance.OnGameComplete();

        }

        Time.timeScale = 0f;







    }

    /// <summary>
    /// Without an AdsManager nothing happens. Without a ready video the not-available notice is
    /// shown instead.
    /// </summary>
    public void DoubleReward()
    {
        if (AdsManager.Instance)
        {
            if (AdsManager.Instance.HasRewardedVideo())
            {
                // Subscribed just before showing, and the handler removes itself, so each video
                // pays at most once.
                AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
                AdsManager.Instance.ShowRewardedVideo(RewardType.Cash, 2);
            }
            else
            {
                adNotAvailable.SetActive(true);
            }
        }



    }

    /// <summary>
    /// On a completed cash reward, the panel shows twice the level score and the score is added to
    /// the total once more, because LevelCompleted already added the first copy. For example, 500
    /// stored plus 120 became 620, and now becomes 740. Any other result still unsubscribes.
    /// </summary>
    private void Instance_OnRewardedVideoCallBack(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
    {
        if (_result == RewardVideoResults.Completed && _rewardType == RewardType.Cash)
        {
            cashText.text = (Singleton<GameController>.Instance.levelControl.levelScore * 2).ToString();
            Constants.currentCash = PlayerPrefs.GetInt("TotalCash") + Singleton<GameController>.Instance.levelControl.levelScore;
            PlayerPrefs.SetInt("TotalCash", Constants.currentCash);

        }

        AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
    }

    /// <summary>
    /// Moves score from its current value to target over about one second of scaled time, one step
    /// per frame. With start 0 and target 100, a timer of 0.5 gives 50 (the int cast truncates),
    /// and the last line lands exactly on target.
    /// </summary>
    IEnumerator CountTo(int target)
    {
        int start = score;

        for (float timer = 0; timer < 1; timer += Time.deltaTime)
        {
            float progress = timer / 1;
            score = (int)Mathf.Lerp(start, target, progress);
            yield return null;
        }

        score = target;
    }

    public void Replay()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetEventLog("ReplayButton");
        }


        // Reloads the scene named Gameplay, where LevelManager rebuilds the level from the
        // Constants selection.
        Application.LoadLevel("Gameplay");
    }

    /// <summary>
    /// After 0.8 seconds the failure flag is set, and Update starts the failure sequence on its
    /// next frame.
    /// </summary>
    IEnumerator inoscentKill()
    {
        yield return new WaitForSeconds(0.8f);
        isLevelFailed = true;
        print("calling innoscent killing finction");

    }
    public void innoscentKillLevelFailed()
    {
        StartCoroutine(inoscentKill());
    }


    /// <summary>
    /// Plays the click sound whenever sound is on, then acts on the button name; an unknown name
    /// does nothing further.
    /// </summary>
    public void ButtonPress(string name)
    {

        if (SoundControl.isSoundOn())
        {

            gamePlaySounds.PlayOneShot(buttonPressSound);

        }
        switch (name)
        {

            case "Home":
                // Time.timeScale is global and keeps its value across scene loads, so it is reset
                // to 1 before leaving a paused or frozen screen.
                Time.timeScale = 1;
                Application.LoadLevel("MainMenu");

                if (AdsManager.Instance)
                {
                   AdsManager.Instance.HideOtherBanners();
                    AdsManager.Instance.OnHomeButton();
                    AdsManager.Instance.SetEventLog("HomeButton");
                }

                break;

            case "Replay":
                Time.timeScale = 1;
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnReplayButton();
                    AdsManager.Instance.SetEventLog("ReplayButton");
                }
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);


                break;

            case "Pause":
                PauseDia.SetActive(true);
                if (AdsManager.Instance)
                {
                     AdsManager.Instance.ShowOtherBanners();
                    AdsManager.Instance.OnGamePause();
                    AdsManager.Instance.SetEventLog("GamePaused");
                }
                Time.timeScale = 0;

                break;
            case "Resume":
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.HideOtherBanners();
                }
                PauseDia.SetActive(false);
                Time.timeScale = 1;
                break;
            case "Next":
                Time.timeScale = 1;
                if (AdsManager.Instance)
                {
                     AdsManager.Instance.HideOtherBanners();
                    AdsManager.Instance.OnNextButton();
                    // Logs the next mission and level as one-based numbers, so mission index 0,
                    // level index 2 reads NextLevelMissionNo_1LevelNo_3.
                    AdsManager.Instance.SetEventLog("NextLevelMissionNo_" + (Constants.SelectedMissionMode + 1) + "LevelNo_" + (Constants.SelectedLevel + 1));
                }
                Application.LoadLevel("MainMenu");
                nextLevelCheck = true;
                break;
            case "ObjectiveDialogue":

                if (AdsManager.Instance)
                {
                    AdsManager.Instance.HideOtherBanners();
                }
                // Starts the level timer and sets lerpCheck, which makes LevelManager move the
                // objective camera toward the player while the coroutine below finishes the
                // handover.
                Singleton<GameController>.Instance.levelControl.LevelTimeCountDown();
                Singleton<GameController>.Instance.L_Manager.lerpCheck = true;
                StartCoroutine(tailCallingofObjects());


                break;

        }

    }
    /// <summary>
    /// After 0.3 seconds the objective camera fills the screen. 2.7 seconds later the HUD appears,
    /// the camera movement stops and a LevelLoadFade is started with black over two seconds. The
    /// weapon camera then replaces the objective camera, and the objective dialogue closes.
    /// </summary>
    IEnumerator tailCallingofObjects()
    {

        yield return new WaitForSeconds(0.3f);
        Singleton<GameController>.Instance.L_Manager.objectiveCamera.GetComponent<Camera>().rect = new Rect(0f, 0f, 1f, 1f);
        yield return new WaitForSeconds(2.7f);
        UIHud.SetActive(true);
        Singleton<GameController>.Instance.L_Manager.lerpCheck = false;
        GameObject llf = Instantiate(levelLoadFadeObj);
        llf.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 2f, true);


        Singleton<GameController>.Instance.L_Manager.weaponCamera.SetActive(true);


        Singleton<GameController>.Instance.L_Manager.objectiveCamera.gameObject.SetActive(false);
        ObjectiveDia.SetActive(false);
        // In the selected mission, the selected level shows its gameplay objects and hides its
        // objective objects, and every other level is deactivated. Each other mission has its root
        // and all its levels deactivated.
        for (int i = 0; i < Singleton<GameController>.Instance.L_Manager.mission.Length; i++)
        {

            if (i == Constants.SelectedMissionMode)
            {


                for (int j = 0; j < Singleton<GameController>.Instance.L_Manager.mission[i].Level.Length; j++)
                {

                    if (j == Constants.SelectedLevel)
                    {



                        Singleton<GameController>.Instance.L_Manager.mission[i].levelObjects[j].SetActive(true);
                        Singleton<GameController>.Instance.L_Manager.mission[i].objectiveObjects[j].SetActive(false);
                    }
                    else
                    {


                        Singleton<GameController>.Instance.L_Manager.mission[i].Level[j].SetActive(false);

                    }
                }



            }
            else
            {
                Singleton<GameController>.Instance.L_Manager.mission[i].currentMission.SetActive(false);


                for (int j = 0; j < Singleton<GameController>.Instance.L_Manager.mission[i].Level.Length; j++)
                {


                    Singleton<GameController>.Instance.L_Manager.mission[i].Level[j].SetActive(false);

                }
            }



        }


    }

    /// <summary>
    /// Passes the raw slider value to the weapon's zoom and shows it rounded to a whole number, so
    /// 3.6 reads X 4.00.
    /// </summary>
    public void ZoomFOVSlider()
    {
        Singleton<GameController>.Instance.weaponBehave.zoomFOV = fovSlider.value;

        temp = fovSlider.value;
      
        temp = Mathf.Round(temp);
        SliderText.text = "X " + temp + ".00";
        



    }
}
