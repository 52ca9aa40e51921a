/*
 * Drives the menu scene end to end through a test harness. Each test starts the game, sometimes
 * seeding player prefs first through a setup callback, then issues named actions and checks
 * panels, prefs, saved JSON and the screen text. Game.Act returns text that the tests search for
 * sounds, opened URLs and error messages. Passing Game.dataFolder back into Game.Start restarts on
 * the same saved data, which is how the tests check progress across launches. One test instead
 * runs the built host as a separate process and feeds it typed lines.
 */
using System;

using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartupReachesTheMenuWithSavedCashAndHomeMusic()
    {
        // The cash pref is seeded in the setup callback, and the top bar is expected to show it
        // once startup reaches the menu.
        Game.Start(() => PlayerPrefs.SetInt("TotalCash", 500));
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains("TopBar/Cash: 500", Game.Screen);
        Assert.True(Game.Menu.mainMenu.activeSelf);
        Assert.True(Game.Parts.soundControl.mainMenuMusicManager.isPlaying);
        Assert.Equal("HomeMusic", Game.Parts.soundControl.mainMenuMusicManager.clip.name);
    }

    [Fact]
    public void MenuButtonsAndBackOpenAndCloseTheirPanels()
    {
        // Marking the gift as just collected keeps it from being due, so the daily bonus panel
        // does not open over the main menu at startup.
        Game.Start(() => PlayerPrefs.SetString("LastGiftCollectedTime", DateTime.Now.Ticks.ToString()));
        var menu = Game.Menu;
        (string act, GameObject panel)[] steps =
        {
            ("MainMenu_Controller.ButtonPress Store", menu.store), ("MainMenu_Controller.ButtonPress Guns", menu.guns), ("MainMenu_Controller.BackPressed", menu.mainMenu),
            ("MainMenu_Controller.ButtonPress Mission", menu.missions), ("MainMenu_Controller.BackPressed", menu.mainMenu),
            ("MainMenu_Controller.ButtonPress Play", menu.missions), ("MainMenu_Controller.MissionSelectionPress 1", menu.levelSelection),
            ("MainMenu_Controller.BackPressed", menu.missions), ("MainMenu_Controller.MissionSelectionPress 1", menu.levelSelection), ("MainMenu_Controller.ButtonPress Home", menu.mainMenu),
            ("MainMenu_Controller.ButtonPress Store", menu.store), ("MainMenu_Controller.ButtonPress Home", menu.mainMenu),
            ("MainMenu_Controller.ButtonPress Play", menu.missions), ("MainMenu_Controller.BackPressed", menu.mainMenu),
            ("MainMenu_Controller.ButtonPress MoreGames", menu.moreGames),
            ("MainMenu_Controller.SettingsButton", menu.settings), ("MainMenu_Controller.BackPressed", menu.mainMenu),
            ("MainMenu_Controller.AchievementsButton", menu.achievements), ("MainMenu_Controller.BackPressed", menu.mainMenu),
            ("MainMenu_Controller.DailyBonusButton", menu.dailyBonus), ("MainMenu_Controller.BackPressed", menu.mainMenu),
            ("MainMenu_Controller.BackPressed", menu.exit), ("MainMenu_Controller.ButtonPress NoExit", menu.mainMenu),
        };
        // The steps form one continuous path, so each step relies on the panel left open by the
        // one before. For example, BackPressed from the level list returns to missions, while Home
        // returns to the main menu. BackPressed on the main menu itself opens the exit prompt.
        foreach (var (act, panel) in steps)
        {
            Game.Act(act);
            Assert.True(panel.activeInHierarchy, act);
        }
        // After the walk ends on NoExit, none of the popups or side panels may still be showing.
        Assert.False(menu.exit.activeSelf || menu.settings.activeSelf || menu.achievements.activeSelf || menu.dailyBonus.activeSelf || menu.levelSelection.activeSelf || menu.store.activeSelf);
        Game.Act("MainMenu_Controller.SettingsButton");
        Assert.Contains("TopBar/ScreenName: MAIN MENU", Game.Act("MainMenu_Controller.SettingsBackBtn"));
        Assert.False(menu.settings.activeSelf);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev", Game.Act("MainMenu_Controller.ButtonPress YesMoreGames"));
        Assert.False(menu.moreGames.activeSelf);
        // Closing More Games with its back button must hide the panel just as YesMoreGames does.
        Game.Act("MainMenu_Controller.ButtonPress MoreGames", "MainMenu_Controller.ButtonPress MoreGamesBack");
        Assert.False(menu.moreGames.activeSelf);
        Assert.Contains("OpenURL https://sites.google.com/view/talvalor/privacy-policy", Game.Act("MainMenu_Controller.PrivacyPolicy"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.sniper", Game.Act("MainMenu_Controller.RateUs"));
    }

    [Fact]
    public void TheStartTakesTypedLinesAndYesExitEndsIt()
    {
        // A fresh temporary data folder per run keeps saved prefs from earlier runs out of this
        // process.
        var host = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --data \"" + Path.Combine(Path.GetTempPath(), "sniper-tests", Guid.NewGuid().ToString("N")) + "\"")
        { RedirectStandardInput = true, RedirectStandardOutput = true });
        // A fresh data folder has a due gift, so its panel is closed first. BackPressed then opens
        // the exit prompt, and YesExit should end the process before the final Play line is read.
        host.StandardInput.Write("DailyBonusUiController.ClosePress\nMainMenu_Controller.BackPressed\nMainMenu_Controller.ButtonPress YesExit\nMainMenu_Controller.ButtonPress Play\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        Assert.True(host.WaitForExit(60000));
        Assert.Contains("Exit/Message: Do you want to exit?", output);
        Assert.Contains("> MainMenu_Controller.ButtonPress YesExit", output);
        // A non-zero exit code, and no echo of the Play line, show that the process ended at
        // YesExit rather than at end of input.
        Assert.NotEqual(0, host.ExitCode);
        Assert.DoesNotContain("> MainMenu_Controller.ButtonPress Play", output);
    }

    [Fact]
    public void SoundAndMusicSwitchesKeepThePrefsAndSwapTheButtons()
    {
        Game.Start();
        var sound = Game.Parts.soundControl;
        Game.Menu.SettingsButton();
        // A stored music value of 1 means music is off, and 0 means on, as the end of this test
        // checks.
        sound.MusicOff();
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.True(sound.musicOffButton.activeSelf && !sound.musicOnButton.activeSelf);
        // Stopping the music takes effect only after a frame passes, so it is still playing until
        // Engine.Frame runs.
        Assert.True(sound.mainMenuMusicManager.isPlaying);
        Engine.Frame();
        Assert.False(sound.mainMenuMusicManager.isPlaying);
        // The click sound plays on the press that turns sound off. The next button press then
        // makes no click.
        Assert.Contains("Sound ButtonClick", Game.Act("SoundControl.soundOff"));
        Assert.True(sound.soundOffButton.activeSelf && !sound.soundOnButton.activeSelf);
        Assert.DoesNotContain("Sound ButtonClick", Game.Act("MainMenu_Controller.ButtonPress Store"));
        Game.Act("SoundControl.MusicOn");
        Assert.True(sound.mainMenuMusicManager.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
    }

    [Fact]
    public void TheStoreSellsGunsForCashAndTheBillingStandInLeavesThemLocked()
    {
        Game.Start(() => PlayerPrefs.SetInt("TotalCash", 1500));
        // Gun 2 costs 2000, which is more than the 1500 cash, so BuyGun offers an in-app purchase
        // instead of spending cash.
        Game.Act("MainMenu_Controller.ButtonPress Store", "WeaponSelection.ShowGunButton 2");
        var store = Game.Find<WeaponSelection>();
        Assert.Equal("2000", store.priceTexts[2].text);
        Assert.True(store.buyButton.activeSelf && !store.selectButton.activeSelf);
        Game.Act("WeaponSelection.BuyGun");
        Assert.True(store.inappPopup.activeSelf);
        // An unpaid answer must close the popup without unlocking the gun or showing its select
        // button.
        Assert.Contains("Purchase gun_2: unpaid", Game.Act("WeaponSelection.YesInApp"));
        Assert.False(store.inappPopup.activeSelf || store.selectButton.activeSelf);
        Assert.NotEqual("true", PlayerPrefs.GetString("Gun2"));
        Game.Act("WeaponSelection.BuyGun", "WeaponSelection.NoInApp");
        Assert.False(store.inappPopup.activeSelf);

        // Gun 1 is affordable. Cash drops from 1500 to 500, so it costs 1000, and the unlock is
        // stored as the string "true".
        Game.Act("WeaponSelection.ShowGunButton 1", "WeaponSelection.BuyGun");
        Assert.Equal("true", PlayerPrefs.GetString("Gun1"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        Assert.Contains("TopBar/Cash: 500", Game.Screen);
        Game.Act("WeaponSelection.SelectButton");
        // Selecting a gun from the store records it and moves on to the mission list.
        Assert.Equal(1, Constants.selectedGun);
        Assert.True(Game.Menu.missions.activeSelf && !Game.Menu.store.activeSelf);
    }

    [Fact]
    public void LevelButtonsOpenUpToTheModesProgressAndLeadToItsGameplayScene()
    {
        // Opens three levels of mission mode 2, so only the first three of its six level buttons
        // are interactable.
        Game.Start(() => Game.Unlocked(2, 3));
        Game.Act("MainMenu_Controller.MissionSelectionPress 2");
        var levels = Game.Find<LevelSelection>();
        Assert.True(levels.snowMissions.activeSelf && !levels.nightMissions.activeSelf);
        Assert.Equal(new[] { true, true, true, false, false, false }, levels.missions[2].levels.Select(l => l.GetComponent<Button>().interactable));
        Assert.Contains("Level 4 is not interactable", Game.Act("press Level 4"));
        Game.Act("press Level 3");
        // Level numbers on buttons start at 1 while SelectedLevel starts at 0, so pressing "Level
        // 3" stores 2.
        Assert.Equal(2, Constants.SelectedLevel);
        Assert.True(Game.Menu.store.activeSelf);
        Game.Act("WeaponSelection.SelectButton");
        // The gameplay scene is named from the mode plus one: mode 2 loads Gameplay3, and mode 1
        // below loads Gameplay2.
        Assert.Equal("Gameplay3", SceneManager.GetActiveScene().name);

        Game.Start();
        // On a fresh start, picking a gun first makes the store's select button lead to the
        // mission list, so choosing a level then goes straight to gameplay.
        Game.Act("MainMenu_Controller.ButtonPress Store", "WeaponSelection.SelectButton", "MainMenu_Controller.MissionSelectionPress 1", "press Level 1");
        Assert.Equal("Gameplay2", SceneManager.GetActiveScene().name);
        Assert.Contains("MISSION 2 - LEVEL 1", Game.Screen);
    }

    [Fact]
    public void OnlyTheHighestOpenLevelUnlocksTheNextUpToTheModesLast()
    {
        Game.Start();
        (int mode, int level, int before, int after)[] cases = { (0, 0, 1, 2), (0, 0, 3, 3), (0, 9, 10, 11), (0, 10, 11, 11), (1, 10, 11, 11), (2, 4, 5, 6), (2, 5, 6, 6) };
        foreach (var (mode, level, before, after) in cases)
        {
            (Constants.SelectedMissionMode, Constants.SelectedLevel) = (mode, level);
            PlayerPrefs.SetInt("MissionMode_" + mode, before);
            LevelSelection.SetTotalUnlockLevels();
            Assert.Equal(after, PlayerPrefs.GetInt("MissionMode_" + mode));
        }
    }

    [Fact]
    public void PurchasesAnsweredUnpaidChangeNothingAndPaidOnesSetTheirPrefs()
    {
        Game.Start();
        // Purchases are answered unpaid until answerPaid is set, so neither pref is created and
        // both buttons stay visible.
        Game.Act("MainMenu_Controller.RemoveAds", "MainMenu_Controller.UnlockAll");
        Assert.False(PlayerPrefs.HasKey("RemoveAds") || PlayerPrefs.HasKey("UnlockAll"));
        Assert.True(Game.Menu.unlockallButton.activeSelf && Game.Menu.removeAdsButton.activeSelf);

        AdsManager.Instance.answerPaid = true;
        Game.Act("MainMenu_Controller.RemoveAds");
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
        Assert.False(PlayerPrefs.HasKey("UnlockAll"));
        Game.Act("MainMenu_Controller.UnlockAll");
        // Unlock All also stores every gun key as bought.
        Assert.All(new[] { "UnlockAll", "Gun1", "Gun2", "Gun3", "Gun4" }, key => Assert.Equal("true", PlayerPrefs.GetString(key)));
        Assert.False(Game.Menu.unlockallButton.activeSelf);
        // After a restart on the same data, both purchase buttons stay hidden.
        Game.Start(folder: Game.dataFolder);
        Assert.False(Game.Menu.unlockallButton.activeSelf || Game.Menu.removeAdsButton.activeSelf);
    }

    [Fact]
    public void ADueDailyGiftOpensThePanelAndCollectingItPaysOnce()
    {
        // With no gift time saved, day one is due at startup. Collecting it adds 100, taking cash
        // from 50 to 150, and locks the button.
        Game.Start(() => PlayerPrefs.SetInt("TotalCash", 50));
        var bonus = Game.Find<DailyBonusUiController>();
        Assert.True(bonus.RewardImages[0].activeSelf);
        Assert.Contains("Sound Coins", Game.Act("DailyBonusUiController.RewardCollected_Day1"));
        Assert.Equal(150, PlayerPrefs.GetInt("TotalCash"));
        Assert.Contains("TopBar/Cash: 150", Game.Screen);
        Assert.Contains("[Collect: COLLECTED] (locked)", Game.Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentGiftCollected"));

        // After a restart, the collected gift is no longer due, so the panel stays closed. Opening
        // it by hand still shows the collected state without an exception.
        Game.Start(folder: Game.dataFolder);
        Assert.False(Game.Menu.dailyBonus.activeSelf);
        string screen = Game.Act("MainMenu_Controller.DailyBonusButton");
        Assert.Contains("[Collect: COLLECTED] (locked)", screen);
        Assert.DoesNotContain("Exception", screen);
    }

    [Fact]
    public void AFirstDailyBonusPressShowsDayOneWithNoError()
    {
        Game.Start(() => PlayerPrefs.SetString("LastGiftCollectedTime", DateTime.Now.Ticks.ToString()));
        string screen = Game.Act("MainMenu_Controller.DailyBonusButton");
        Assert.DoesNotContain("Exception", screen);
        Assert.True(Game.Find<DailyBonusUiController>().RewardImages[0].activeSelf);
    }

    [Fact]
    public void DueGiftIsTheNextDayAndDayOneComesAgainADayAfterDaySeven()
    {
        Game.Start(() =>
        {
            PlayerPrefs.SetInt("CurrentGiftCollected", 6);
            // Six days collected and the last gift just over a day ago make day seven due, shown
            // as the seventh reward image.
            PlayerPrefs.SetString("LastGiftCollectedTime", DateTime.Now.AddDays(-1).AddMinutes(-1).Ticks.ToString());
        });
        var bonus = Game.Find<DailyBonusUiController>();
        Assert.Equal(new[] { false, false, false, false, false, false, true }, bonus.RewardImages.Select(i => i.activeSelf));
        Assert.Contains("[Collect: COLLECTED] (locked)", Game.Act("MainMenu_Controller.BackPressed", "MainMenu_Controller.DailyBonusButton"));
        Game.Act("DailyBonusUiController.RewardCollected_Day7");
        // The day seven reward is 1000, starting from no saved cash.
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentGiftCollected"));

        Game.Start(folder: Game.dataFolder);
        string screen = Game.Act("MainMenu_Controller.DailyBonusButton");
        Assert.Contains("[Collect: COLLECTED] (locked)", screen);
        Assert.DoesNotContain("[Collect: COLLECT]", screen);

        // Twenty-five hours after day seven, the cycle restarts at day one. Day one adds 100 to
        // the saved 1000, and the collected count resets to 1.
        Game.Start(() => PlayerPrefs.SetString("LastGiftCollectedTime", DateTime.Now.AddHours(-25).Ticks.ToString()), Game.dataFolder);
        Assert.True(Game.Find<DailyBonusUiController>().RewardImages[0].activeSelf);
        Game.Act("DailyBonusUiController.RewardCollected_Day1");
        Assert.Equal(1100, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentGiftCollected"));
    }

    [Fact]
    public void AchievementsAdvanceUnlockCollectAndTheScreenGoesBack()
    {
        Game.Start();
        Game.Act("MainMenu_Controller.AchievementsButton");
        // Fourteen achievement items are listed, and none is completed at first.
        Assert.Equal(14, Player.Active().Count(g => g.GetComponent<AchievementItem>() != null));
        Assert.Contains("Achievements/Ratio: 00 / 14", Game.Screen);
        // Five head shots complete the "Head Hunter" tier, which raises the completed badge to one
        // and saves the progress as not yet completed in the JSON file.
        string screen = Game.Act("AchievementsManager.UpdateAchievements HeadShots 5");
        Assert.Contains("Panel/Title: Head Hunter", screen);
        Assert.Contains("CompletedBadge/Count: 01", screen);
        Assert.Contains("\"current\":5,\"isCompleted\":false", File.ReadAllText(Path.Combine(Game.dataFolder, "Achievements.json")));
        // Collecting the reward on item 4 counts toward the ratio and hides the completed badge
        // again. The JSON file then records the reward as collected.
        Game.Act("MainMenu_Controller.BackPressed", "MainMenu_Controller.AchievementsButton", "AchievementItem#4.OnRewardCollectButton");
        Assert.Contains("Achievements/Ratio: 01 / 14", Game.Screen);
        Assert.False(Game.Find<AchievementsUI>().transform.Cast<Transform>().Single(t => t.name == "CompletedBadge").gameObject.activeSelf);
        Assert.Contains("\"isRewadCollect\":true", File.ReadAllText(Path.Combine(Game.dataFolder, "Achievements.json")));
        Game.Act("AchievementsUI.OnBackButtonClick");
        Assert.True(Game.Menu.mainMenu.activeSelf && !Game.Menu.achievements.activeSelf);
    }

    [Fact]
    public void OnlyTheFirstUnfinishedTierAdvancesAndCompletionShowsOneMessage()
    {
        Game.Start();
        var items = AchievementsManager.Instance.data.gameAchievements;
        // A second HeadShots tier is added after the first one, at index 14.
        items.Add(new ItemData { Title = "Head Hunter II", max = 10, type = AchievementType.HeadShots, values = new ItemValue() });
        AchievementsManager.Instance.UpdateAchievements(AchievementType.HeadShots, 4);
        AchievementsManager.Instance.UpdateAchievements(AchievementType.HeadShots, 3);
        // Progress of 4 and then 3 fills the first tier to 7 while the new tier stays at 0, and
        // only one unlock message appears.
        Assert.Equal((7, 0), (items[3].values.current, items[14].values.current));
        Assert.Single(Player.Active(), g => g.GetComponent<UnlockMessage>() != null);
        AchievementsManager.Instance.UpdateAchievements(AchievementType.HeadShots, 2);
        // Once the first tier is complete, further head shots go to the next tier. The completed
        // count stays at one, and no second unlock message is shown.
        Assert.Equal((7, 2), (items[3].values.current, items[14].values.current));
        Assert.Equal(1, AchievementsManager.Instance.CompletedCount);
        Assert.Single(Player.Active(), g => g.GetComponent<UnlockMessage>() != null);
        AchievementsManager.Instance.TestAchievements();
        // Before this call the currents sum to 9 (7 + 2), so TestAchievements is expected to add
        // one unit in total.
        Assert.Equal(10, items.Sum(i => i.values.current));
    }

    [Fact]
    public void SavedProgressLoadsOnTheNextStartAndAnInvalidFileLeavesIt()
    {
        Game.Start();
        AchievementsManager.Instance.UpdateAchievements(AchievementType.FlyingKills, 2);
        Game.Start(folder: Game.dataFolder);
        // Flying kills are stored in item 4 and are expected to be reloaded from the saved file on
        // restart.
        Assert.Equal(2, AchievementsManager.Instance.data.gameAchievements[4].values.current);

        File.WriteAllText(Path.Combine(Game.dataFolder, "Achievements.json"), "{ not json");
        Game.Start(folder: Game.dataFolder);
        // An unreadable file is logged as invalid, and every achievement starts again from zero
        // progress.
        Assert.Contains("Invalid data", Debug.lines);
        Assert.All(AchievementsManager.Instance.data.gameAchievements, i => Assert.Equal(0, i.values.current));
    }

    [Fact]
    public void TheLatestGameShowsItsIconAndLinkAndHidesWhenNothingLoaded()
    {
        Game.Start();
        Assert.Contains("MainMenu/LatestGame: image 1x1", Game.Screen);
        Assert.Contains("OpenURL market://details?id=com.example.latestgame", Game.Act("press LatestGame"));

        Game.Start(() => Scenes.latestGameUrl = "Data/Missing.xml");
        // When the XML data cannot be loaded, the failure appears only after waiting, and the
        // latest game entry is then removed from the screen.
        Assert.Contains("Unable to Load XML Data", Game.Act("wait 150"));
        Assert.DoesNotContain("LatestGame", Game.Screen);
    }
}
