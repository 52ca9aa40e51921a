/*
 * Builds the chosen mission and level when the gameplay scene loads. Awake reads the selection
 * from Constants or the test values, turns the player to the level's start angles and registers
 * with GameController. A coroutine then activates the selected mission, level, objective objects
 * and gun, and places the objective camera beside the target enemy. Each frame that camera faces
 * the target, and while lerpCheck is set it moves to the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject canvasObj;

    public Transform MainCamera;
    public bool istestMood;
    public int TestMission;
    public int testLevel;
    public Missions[] mission;
    public int SelectedLevel;
   public int selectedMission;
    public static int selectedGun = 0;
    public GameObject[] Guns;
    public AutoTyping autoTyping;

    public Text objectiveTitle;
    public Transform objectiveCamera;
    public Transform mainTargetEnemy;
    public GameObject levelLoadFadeObj;

    public GameObject weaponCamera;



    float x, y, z;
    [System.NonSerialized]
    public Transform playerPositionMain;

    public Transform mainplayer;
    public bool lerpCheck;
    // Use this for initialization
    void Awake()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetCanvas(canvasObj);
        }
        // In test mode the test mission and level are played.
        if (istestMood)
        {
            Constants.SelectedLevel = testLevel;
            Constants.SelectedMissionMode = TestMission;
        }

        SelectedLevel = Constants.SelectedLevel;
        selectedMission = Constants.SelectedMissionMode;


        selectedGun = Constants.selectedGun;
        print("SelectedMission : " + selectedMission);
        print("SelectedLevel : " + SelectedLevel);

        // Needs a LevelContol on the selected level object, and both indices must be within the
        // mission and level arrays.
        mainplayer.transform.eulerAngles = mission[selectedMission].Level[SelectedLevel].GetComponent<LevelContol>().startRotationAngles;


        autoTyping = FindObjectOfType<AutoTyping>();
        Singleton<GameController>.Instance.L_Manager = this;
        StartCoroutine(ObjectiveCamPlusInitializing());

    }
    IEnumerator ObjectiveCamPlusInitializing()
    {
        yield return new WaitForSeconds(0f);
        for (int i = 0; i < mission.Length; i++)
        {

            if (i == selectedMission)
            {
                mission[i].currentMission.SetActive(true);
                for (int j = 0; j < mission[i].Level.Length; j++)

                {

                    if (j == SelectedLevel)
                    {


                        // AutoTyping reads this text after its one-second pause, so the level's
                        // objective is what gets typed.
                        autoTyping.MyString = mission[i].levelObjectiveText[j];


                        mission[i].Level[j].SetActive(true);
                       
                        objectiveTitle.text = mission[i].titles[j];
                        mission[i].objectiveObjects[j].SetActive(true);
                        mainTargetEnemy = mission[i].TargetEnemy[j];




                    }


                }
            }
        }
        for (int i = 0; i < Guns.Length; i++)
        {


            if (i == selectedGun)
            {
                Guns[i].SetActive(true);
            }

            else
            {

                Guns[i].SetActive(false);
            }
        }
        // By the end of this wait, the now-active level's LevelContol has run Start and registered
        // as levelControl, whose camera offset is read next.
        yield return new WaitForSeconds(0.1f);
        x = Singleton<GameController>.Instance.levelControl.camX;
        y = Singleton<GameController>.Instance.levelControl.camY;
        z = Singleton<GameController>.Instance.levelControl.camZ;
        weaponCamera.SetActive(false);
        objectiveCamera.gameObject.SetActive(true);
        // The camera sits at the target plus the offset, so a target at (10, 0, 5) with offset (0,
        // 2, -4) puts it at (10, 2, 1).
        objectiveCamera.position = new Vector3(mainTargetEnemy.position.x + x, mainTargetEnemy.position.y + y, mainTargetEnemy.position.z + z);


    }


    void Update()
    {
        objectiveCamera.LookAt(mainTargetEnemy);

        if (lerpCheck)
        {
            // A steady 15 units per second, stopping on the player.
            objectiveCamera.position = Vector3.MoveTowards(objectiveCamera.position, playerPositionMain.position, 15 * Time.deltaTime);
        }
       

    }




    /// <summary>
    /// Awake in the reloaded scene reads the new level index.
    /// </summary>
    public void NextLevel(int LevelNbr)
    {
        Constants.SelectedLevel = LevelNbr;
        Application.LoadLevel("Gameplay");
    }






}
/// <summary>
/// Per-mission data whose arrays run parallel by level: entry j of each array belongs to Level[j],
/// and the loops index them all with the selected level.
/// </summary>
[System.Serializable]
public class Missions
{
    public GameObject currentMission;
    public GameObject[] Level;
    public GameObject[] levelObjects;

    public GameObject[] objectiveObjects;
    public string[] levelObjectiveText;
    public string[] titles;

    public Transform[] TargetEnemy;
    public string[] levelHintText;
}
