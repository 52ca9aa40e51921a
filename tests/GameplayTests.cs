/*
 * End-to-end tests that each begin with a fresh Game.Start, drive the game with text commands and
 * simulated time, and assert on the log, the screen text, scene objects, saved preferences and the
 * time scale. Commands take forms such as "wait N", "press Label", "contact A B" or
 * "Name:Component.Method arg", all passed through Game.Act. The tests rely on global engine state,
 * and the assembly attribute in Game.cs turns off parallel runs.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// The index points into the level controller's enemy list and is zero-based, while command
    /// targets count from one, so Enemy(0) is the object that commands address as Enemy1.
    /// </summary>
    static GameObject Enemy(int index) => Game.Parts.levelControl.enemies[index];

    [Fact]
    public void TheLevelStartsWithItsObjectiveSpawnChosenGunAndCamera()
    {
        // Gun3 is owned before startup so that the store can select it; the expected gun flags
        // below show index 3 as the only one of five that is active.
        Game.Start(() => PlayerPrefs.SetString("Gun3", "true"));
        Game.Act("MainMenu_Controller.ButtonPress Store", "WeaponSelection.ShowGunButton 3", "WeaponSelection.SelectButton",
            "MainMenu_Controller.MissionSelectionPress 0", "press Level 1");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        // The objective dialogue is checked through the log, which carries both the typing sound
        // and the dialogue text.
        string log = Game.Act("wait 6");
        Assert.Contains("Sound Typing", log);
        Assert.Contains("ObjectiveDialogue/Title: MISSION 1 - LEVEL 1", log);
        Assert.Contains("Objective: Eliminate the 2 armed targets before the time runs out. Do not harm the hostage.", log);
        var manager = Game.Parts.L_Manager;
        Assert.Equal(new[] { false, false, false, true, false }, manager.Guns.Select(g => g.activeSelf));
        Assert.Equal(Game.Parts.levelControl.playerPostion.position, manager.mainplayer.position);
        // Before dismissal, the objective camera is expected at a fixed world offset of (3, 2, -6)
        // from the first enemy.
        Assert.Equal(Enemy(0).transform.position + new Vector3(3f, 2f, -6f), manager.objectiveCamera.position);
        Assert.False(manager.weaponCamera.activeSelf);
    }

    [Fact]
    public void DismissingTheObjectiveStartsTheTimerAndAfterThreeSecondsTheHud()
    {
        Game.Start();
        Game.Play(0, 0, dismissObjective: false);
        var manager = Game.Parts.L_Manager;
        // The starting distance lets the test check that the objective camera has moved closer to
        // the player two seconds after dismissal.
        float distance = Vector3.Distance(manager.objectiveCamera.position, manager.mainplayer.position);
        Game.Act("GameSceneController.ButtonPress ObjectiveDialogue", "wait 2");
        Assert.False(Game.Parts.GS_Controller.UIHud.activeSelf);
        Assert.True(Vector3.Distance(manager.objectiveCamera.position, manager.mainplayer.position) < distance);
        // The HUD is still hidden two seconds after dismissal and appears during the third second,
        // together with the weapon camera and the level's objects.
        string screen = Game.Act("wait 1");
        Assert.Contains("panels: UIHud", screen);
        Assert.Contains("UIHud/Timer: 00 : 56", screen);
        Assert.True(manager.weaponCamera.activeSelf && !manager.objectiveCamera.gameObject.activeSelf);
        Assert.True(manager.mission[0].levelObjects[0].activeInHierarchy && !manager.mission[0].objectiveObjects[0].activeSelf);
        Assert.False(manager.mission[1].currentMission.activeSelf || manager.mission[0].Level[1].activeSelf);
        // The fade clone is present right after the HUD appears and is destroyed within the next
        // two seconds.
        Assert.NotNull(GameObject.Find("LevelLoadFade(Clone)"));
        Game.Act("wait 2");
        Assert.Null(GameObject.Find("LevelLoadFade(Clone)"));
    }

    [Fact]
    public void TheLevelFailsOnTimeOutTriggerOrCivilianWithTheRightHint()
    {
        Game.Start();
        Game.Play(0, 0, dismissObjective: false);
        // LevelTime is cut to 2 while the dialogue is still up, so the level runs out during the
        // two-second wait after dismissal and shows the shooter hint.
        Game.Parts.levelControl.LevelTime = 2;
        Game.Act("GameSceneController.ButtonPress ObjectiveDialogue", "wait 2");
        Assert.Contains("LevelFailed/Hint: Hint: take the shooter first, the others run when you fire.", Game.Screen);
        Game.Act("wait 2");
        // Two seconds after the failure, the game is paused by a zero time scale.
        Assert.Equal(0f, Time.timeScale);

        // Replay returns to the objective dialogue; after dismissing it, killing the civilian
        // fails the level with the civilian hint and replaces the civilian with a DeadBody clone.
        Game.Act("GameSceneController.ButtonPress Replay", "wait 1", "GameSceneController.ButtonPress ObjectiveDialogue", "wait 3", "Civilian:RoumerWalk.Die", "wait 1");
        Assert.Contains("LevelFailed/Hint: Oh that's a civilian...! Don't shoot civilians, Kill the Terrorists", Game.Screen);
        Assert.Null(GameObject.Find("Civilian"));
        Assert.NotNull(GameObject.Find("DeadBody(Clone)"));

        // The player touching Ground must log no exception, whereas contact with
        // LevelFailedCollider fails the level with the shooter hint.
        Assert.DoesNotContain("Exception", Game.Act("GameSceneController.ButtonPress Replay", "wait 1", "GameSceneController.ButtonPress ObjectiveDialogue", "wait 3", "contact Player Ground"));
        Game.Act("contact Player LevelFailedCollider");
        Assert.Contains("LevelFailed/Hint: Hint: take the shooter first", Game.Screen);
    }

    [Fact]
    public void EnemiesMoveByTypeAndDieAtZeroHealthIntoARagdoll()
    {
        // Three levels are unlocked in mission 0, so level index 2, the third, can be chosen from
        // the menu.
        Game.Start(() => Game.Unlocked(0, 3));
        Game.Play(0, 2);
        Vector3 start = Enemy(0).transform.position;
        // After 3.5 more seconds the two enemies show their movement types: the first walks as a
        // runner, the second walks crouched, and the first has left its start.
        Game.Act("wait 3.5");
        Animator runner = Enemy(0).GetComponent<Animator>(), croucher = Enemy(1).GetComponent<Animator>();
        Assert.True(runner.GetBool("Walk") && runner.GetBool("Runner"));
        Assert.True(croucher.GetBool("isCrouch") && croucher.GetBool("Crouch_Walk"));
        Assert.NotEqual(start, Enemy(0).transform.position);

        // Damage is subtracted from 100 health: 60 leaves 40, and the next 40 reaches zero, counts
        // one kill and turns off the animator.
        Game.Act("Enemy1:EnemyController.getDamage 60");
        Assert.Equal(40f, Enemy(0).GetComponent<EnemyController>().TotalHelath);
        Game.Act("Enemy1:EnemyController.getDamage 40");
        Assert.Equal(1, Game.Parts.levelControl.Killcount);
        Assert.False(runner.enabled);
        // After death the first child, the spine, is tagged NPC on layer 2 and its rigidbody is no
        // longer kinematic, so it falls as a ragdoll.
        Transform spine = Enemy(0).transform.GetChild(0);
        Assert.Equal(("NPC", 2, false), (spine.tag, spine.gameObject.layer, spine.GetComponent<Rigidbody>().isKinematic));
        Game.Act("wait 5");
        // Five seconds after death the enemy is destroyed, so it compares equal to null; with the
        // second enemy alive the level is not complete.
        Assert.True(Enemy(0) == null);
        Assert.False(Game.Parts.GS_Controller.levelComplete.activeSelf);
    }

    [Fact]
    public void KillingTheLastEnemyCompletesTheLevelAndPaysItsScore()
    {
        // Starting with 300 cash, killing both enemies pays the level reward of 100 for 400 in all
        // and moves mission 0's progress to 2.
        Game.Start(() => PlayerPrefs.SetInt("TotalCash", 300));
        Game.Play(0, 0);
        string screen = Game.Act("Enemy1:EnemyController.getDamage 100", "Enemy2:EnemyController.getDamage 100", "wait 2.6");
        Assert.Contains("LevelComplete/Reward: 100", screen);
        Assert.Contains("Rate us popup", screen);
        Assert.DoesNotContain("DoubleReward", screen);
        Assert.Equal(400, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(2, PlayerPrefs.GetInt("MissionMode_0"));
        // 4.1 seconds after the kills, the complete screen has paused the game.
        Game.Act("wait 1.5");
        Assert.Equal(0f, Time.timeScale);

        // With an ad ready, DoubleReward shows 200 and pays another 100 for 500; without one it
        // shows the no-video message instead.
        AdsManager.Instance.rewardedVideoReady = true;
        Assert.Contains("LevelComplete/Reward: 200", Game.Act("GameSceneController.DoubleReward"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        AdsManager.Instance.rewardedVideoReady = false;
        Assert.Contains("AdNotAvailable/Message: No video available", Game.Act("GameSceneController.DoubleReward"));
        // With no ad ready, a rewarded video for 100 cash leaves the total at 500.
        Game.Act("AdsManager.ShowRewardedVideo Cash 100", "wait 0.1");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        // A press without an ad pays nothing, and the next press with one ready pays 100 again for
        // 600, so doubling can be paid a second time.
        Game.Act("GameSceneController.DoubleReward");
        AdsManager.Instance.rewardedVideoReady = true;
        Game.Act("GameSceneController.DoubleReward");
        Assert.Equal(600, PlayerPrefs.GetInt("TotalCash"));
    }

    [Fact]
    public void PauseResumeReplayHomeAndNextButtons()
    {
        Game.Start();
        Game.Play(0, 0);
        // Pause stops time by a zero time scale and shows its dialogue; Resume hides it and
        // restores a scale of 1.
        Game.Act("GameSceneController.ButtonPress Pause");
        Assert.True(Game.Parts.GS_Controller.PauseDia.activeSelf && Time.timeScale == 0f);
        Game.Act("GameSceneController.ButtonPress Resume");
        Assert.True(!Game.Parts.GS_Controller.PauseDia.activeSelf && Time.timeScale == 1f);
        // Replay after a kill resets the kill count to 0 and shows the objective dialogue again.
        Game.Act("Enemy1:EnemyController.getDamage 100", "GameSceneController.ButtonPress Replay");
        Assert.Equal(0, Game.Parts.levelControl.Killcount);
        Assert.Contains("panels: ObjectiveDialogue", Game.Screen);
        Game.Act("GameSceneController.ButtonPress Home");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Game.Menu.mainMenu.activeSelf);

        // Next from mission index 1, level 0 logs an event with one-based numbers and opens level
        // selection with the day missions shown.
        Game.Play(1, 0);
        Assert.Contains("Event NextLevelMissionNo_2LevelNo_1", Game.Act("GameSceneController.ButtonPress Next"));
        Assert.Contains("TopBar/ScreenName: LEVEL SELECTION", Game.Screen);
        Assert.True(Game.Menu.levelSelection.activeSelf && !Game.Menu.mainMenu.activeSelf);
        Assert.True(Game.Find<LevelSelection>().dayMissions.activeSelf);
    }

    [Fact]
    public void NextLevelAndTestModePlayTheLevelTheyName()
    {
        Game.Start();
        Game.Play(0, 0, dismissObjective: false);
        // NextLevel takes a zero-based level index, so 2 brings up the title for LEVEL 3.
        Game.Parts.L_Manager.NextLevel(2);
        Assert.Contains("ObjectiveDialogue/Title: MISSION 1 - LEVEL 3", Game.Act("wait 1"));

        // The Gameplay builder is wrapped so that the next load switches on test mode with mission
        // 2, level 4, which the title shows one-based as MISSION 3 - LEVEL 5.
        var build = SceneManager.sceneBuilders["Gameplay"];
        SceneManager.sceneBuilders["Gameplay"] = () =>
        {
            build();
            // The manager is looked up after the original build, so it is the one that this load
            // has just created.
            var manager = Object.FindObjectOfType<LevelManager>();
            (manager.istestMood, manager.TestMission, manager.testLevel) = (true, 2, 4);
        };
        Assert.Contains("ObjectiveDialogue/Title: MISSION 3 - LEVEL 5", Game.Act("GameSceneController.ButtonPress Replay", "wait 1"));
    }

    [Fact]
    public void AFireAlertMakesShootersFireBackOthersRunAndHostagesFlee()
    {
        Game.Start();
        Game.Play(0, 0);
        // After a fire alert the shooter fires back within half a second, with its Fire flag and
        // Hit_1 trigger set, while the walker runs at agent speed 2.5 and the hostage drops its
        // hostage pose to run.
        Assert.Contains("Sound EnemyFire", Game.Act("LevelContol.FireAlertRun 0.5", "wait 0.5"));
        Animator shooter = Enemy(0).GetComponent<Animator>(), walker = Enemy(1).GetComponent<Animator>();
        Assert.True(shooter.GetBool("Fire") && shooter.GetTrigger("Hit_1") && !shooter.GetBool("Run"));
        Assert.True(walker.GetBool("Run") && !walker.GetBool("Fire"));
        Assert.Equal(2.5f, Enemy(1).GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
        Animator hostage = Game.Parts.levelControl.roumer[0].GetComponent<Animator>();
        Assert.True(hostage.GetBool("isRun") && !hostage.GetBool("isHostage"));
        // The shooter's fire takes the player to 75 hit points.
        Assert.Equal(75f, Object.FindObjectOfType<FPSPlayer>().hitPoints);

        Game.Act("Enemy1:EnemyController.getDamage 100", "Enemy2:EnemyController.getDamage 100");
        // With both enemies dead an alert fires nothing: health stays at 75 and the walker's agent
        // speed is 0.
        Assert.DoesNotContain("Sound EnemyFire", Game.Act("LevelContol.FireAlertRun 0", "wait 0.1"));
        Assert.Equal(75f, Object.FindObjectOfType<FPSPlayer>().hitPoints);
        Assert.Equal(0f, Enemy(1).GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
    }

    [Fact]
    public void HealthColoursTheLabelOffersAnAdWhenLowAndTheParachuteRestoresIt()
    {
        Game.Start();
        Game.Play(0, 0);
        var player = Object.FindObjectOfType<FPSPlayer>();
        // Each alert plus one second costs 25 points: the label stays green at 75 and 50, turns
        // yellow at 25 and red at 0.
        foreach (string band in new[] { "75 (green)", "50 (green)", "25 (yellow)", "0 (red)" })
            Assert.Contains("UIHud/Health: Health " + band, Game.Act("LevelContol.FireAlertRun 0", "wait 1"));
        // No rewarded video is marked ready in this half, and no health popup appears, unlike the
        // second half below.
        Assert.DoesNotContain("HealthPopup", Game.Screen);

        // The parachute reaching the ground spawns landing particles, and within a second its
        // canopy shrinks to zero scale; collecting it restores 100 and turns off its box collider.
        Game.Act("contact HealthParachute Ground");
        Assert.True(GameObject.Find("LandingParticles") != null);
        Game.Act("wait 1");
        Assert.Equal(Vector3.zero, GameObject.Find("Parachute").transform.localScale);
        Game.Act("healthParachute.CollectHealth");
        Assert.Equal(100f, player.hitPoints);
        Assert.False(GameObject.Find("HealthParachute").GetComponent<BoxCollider>().enabled);

        // In a second fresh game with an ad ready, 20 hit points bring up the popup within a
        // second and pause; watching the ad restores 100 and time, while closing only resumes.
        Game.Start();
        Game.Play(0, 0);
        AdsManager.Instance.rewardedVideoReady = true;
        Object.FindObjectOfType<FPSPlayer>().hitPoints = 20f;
        Assert.Contains("HealthPopup/Message", Game.Act("wait 1"));
        Assert.Equal(0f, Time.timeScale);
        string screen = Game.Act("HealthRewardHandler.WatchAdForHealth");
        Assert.Contains("Health 100 (green)", screen);
        Assert.DoesNotContain("HealthPopup", screen);
        Assert.Equal(1f, Time.timeScale);
        Object.FindObjectOfType<FPSPlayer>().hitPoints = 20f;
        Assert.Contains("HealthPopup/Message", Game.Act("wait 1"));
        Assert.DoesNotContain("HealthPopup", Game.Act("HealthRewardHandler.ClosePopup"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheZoomSliderSetsTheWeaponsZoomAndItsLabel()
    {
        Game.Start();
        Game.Play(0, 0);
        // The slider value is kept in zoomFOV as given, 3.6, while the label reads X 4.00.
        Assert.Contains("UIHud/Zoom: X 4.00", Game.Act("slide ZoomSlider 3.6"));
        Assert.Equal(3.6f, Game.Parts.weaponBehave.zoomFOV);
    }

    [Fact]
    public void SmallBehavioursDoWhatTheirCommentsSay()
    {
        Game.Start();
        // Play then Home puts the menu's Play button at x = -400, and within a second it slides to
        // 0.
        Game.Menu.ButtonPress("Play");
        Game.Menu.ButtonPress("Home");
        float start = GameObject.Find("Play").GetComponent<RectTransform>().anchoredPosition.x;
        Game.Act("wait 1");
        Assert.Equal((-400f, 0f), (start, GameObject.Find("Play").GetComponent<RectTransform>().anchoredPosition.x));
        Game.Act("MainMenu_Controller.ButtonPress Store");
        // In the store one frame turns the rifle model 0.5 degrees around y, checked to three
        // decimals; with the loading panel shown, one frame sets the spinner to 60 degrees around
        // z.
        float turned = GameObject.Find("Snipers3D").transform.eulerAngles.y;
        Engine.Frame();
        Assert.Equal(turned + 0.5f, GameObject.Find("Snipers3D").transform.eulerAngles.y, 3);
        Game.Menu.loading.SetActive(true);
        Engine.Frame();
        Assert.Equal(60f, GameObject.Find("Spinner").transform.eulerAngles.z);

        // Three flying kills unlock an achievement whose message is present four seconds later and
        // gone 0.6 seconds after that.
        AchievementsManager.Instance.UpdateAchievements(AchievementType.FlyingKills, 3);
        Game.Act("wait 4");
        Assert.NotNull(Object.FindObjectOfType<UnlockMessage>());
        Game.Act("wait 0.6");
        Assert.Null(Object.FindObjectOfType<UnlockMessage>());

        // ExecuteAfterCoroutine runs the callback only after the coroutine ends: not yet at 0.5
        // seconds into the one-second wait, but done by 1.1.
        bool done = false;
        Game.Parts.ExecuteAfterCoroutine(Wait(1f), () => done = true);
        Game.Act("wait 0.5");
        Assert.False(done);
        Game.Act("wait 0.6");
        Assert.True(done);

        Game.Play(0, 0);
        Assert.NotEqual(Vector3.zero, GameObject.Find("Marker").transform.eulerAngles);
        // The ad-not-available panel stays for 1.5 seconds and is hidden by 2.
        Game.Parts.GS_Controller.adNotAvailable.SetActive(true);
        Game.Act("wait 1.5");
        Assert.True(Game.Parts.GS_Controller.adNotAvailable.activeSelf);
        Game.Act("wait 0.5");
        Assert.False(Game.Parts.GS_Controller.adNotAvailable.activeSelf);
    }

    /// <summary>
    /// A coroutine that only waits, so the test can time when ExecuteAfterCoroutine fires its
    /// callback.
    /// </summary>
    static IEnumerator Wait(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }
}
