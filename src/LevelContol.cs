/*
 * Sets up one level. Start moves the player to the spawn point and registers the player and this
 * component with GameController. LevelTimeCountDown runs a per-second timer whose end marks the
 * level failed. FireAlertRun, after a delay, makes every living enemy react, with shooters firing
 * and others running, and makes hostages among the civilians run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelContol : MonoBehaviour
{

    public Transform playerPostion;
    public Transform player;
    public int levelScore;
    public GameObject[] enemies;
    public GameObject[] roumer;
    /// <summary>
    /// Raised by EnemyController on each kill; reaching totalKill completes the level.
    /// </summary>
    public int Killcount;
    public int totalKill;

    GameObject[] currentEnemies;
    GameObject[] currentRoumer;
    public float  camX, camY, camZ;
    public int LevelTime;
    public Text timerText;
    public Vector3 lastCameraPos;
    public Vector3 startRotationAngles;



    void Start()
    {

        player.position = playerPostion.position;
        player.rotation = playerPostion.rotation;
        Singleton<GameController>.Instance.L_Manager.playerPositionMain = player;
        Singleton<GameController>.Instance.levelControl = this;



        // The copies let the alert loops test each slot for null, which Unity reports once an
        // enemy or civilian object has been destroyed.
        currentEnemies = new GameObject[enemies.Length];

        for (int i = 0; i < enemies.Length; i++)
        {

            currentEnemies[i] = enemies[i];

        }

        currentRoumer = new GameObject[roumer.Length];

        for (int l = 0; l < roumer.Length; l++)
        {

            currentRoumer[l] = roumer[l];

        }





    }

    public void LevelTimeCountDown()
    {
        StartCoroutine(Countdown(LevelTime));
    }

    /// <summary>
    /// The count drops before it is shown, so a LevelTime of 60 first shows 00 : 59. At zero it
    /// shows 00 : 00, waits one more second, stores 0 in LevelTime and fails the level. A LevelTime
    /// of zero or less fails at once.
    /// </summary>
    IEnumerator Countdown(int time)
    {

        while (time > 0)
        {
            time--;

            if (time > 0)
            {
                timerText.text = ("00 : " + time);
            }
            else
            {
                timerText.text = "00 : 00";
            }
            yield return new WaitForSeconds(1f);

            if (time < 1)
            {
                LevelTime = time;
            }
        }
        Singleton<GameController>.Instance.GS_Controller.isLevelFailed = true;
        Debug.Log("Countdown Complete!");



    }
    public void FireAlertRun(float sec)
    {



        StartCoroutine(EnemiesRunWhenFire(sec));
        StartCoroutine(RoumerRunWhenFire(sec));





    }

    IEnumerator EnemiesRunWhenFire(float sec)
    {
        yield return new WaitForSeconds(sec);
        for (int j = 0; j < enemies.Length; j++)
        {

            if (currentEnemies[j] != null)
            {
                ShipEnemy enemyBehave = currentEnemies[j].GetComponent<ShipEnemy>();
                if (enemyBehave != null)
                {

                    enemyBehave.GetComponent<Animator>().SetTrigger("Hit_1");
                    // Every remaining enemy gets the Hit_1 trigger; Shooter types then fire and
                    // all others run.
                    if (enemyBehave.enemy_Type.Equals(type.Shooter))
                    {
                        enemyBehave.doFire();


                    }
                    else
                    {
                        enemyBehave.doRun();
                    }
                }
            }
        }


    }

    IEnumerator RoumerRunWhenFire(float sec)
    {

        yield return new WaitForSeconds(sec);
        print("it is calling to run of roumer........................");

        for (int l = 0; l < roumer.Length; l++)
        {

            if (currentRoumer[l] != null)
            {
                RoumerWalk roumerBehave = currentRoumer[l].GetComponent<RoumerWalk>();
                if (roumerBehave != null)
                {

                    roumerBehave.GetComponent<Animator>().SetTrigger("Hit_1");
                    // Only hostages run; other civilian types just get the Hit_1 trigger.
                    if (roumerBehave.R_Type.Equals(RoumerType.Hostage))
                    {
                        roumerBehave.DoRunRoumer();
                        

                    }
                    
                }
            }
        }



    }


}
