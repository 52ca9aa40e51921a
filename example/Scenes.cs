// What Unity's scene files would hold: each scene's objects, built in code when SceneManager loads the
// scene by name, with the inspector values the scripts read. Art and sound are blank placeholders.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder below creates one scene's GameObjects with Obj and UI, then fills the scripts'
/// inspector fields directly or through Set. Fields that scripts reach by reference are wired here.
/// Objects that scripts find by name or tag get exactly those names and tags here.
/// </summary>
public static class Scenes
{
    /// <summary>Where ReadXMLData reads the latest game: a file or a server on this machine.</summary>
    public static string latestGameUrl = Environment.GetEnvironmentVariable("LATEST_GAME_URL") ?? "Data/LatestGame.xml";

    /// <summary>
    /// Gives the level count of each of the three missions, by mission index. MainMenu uses it for
    /// the level buttons of each group and Mission uses it to size each mission's arrays, so the
    /// two always agree: mission 0 and 1 get 11 levels, mission 2 gets 6.
    /// </summary>
    public static readonly int[] levelsPerMission = { 11, 11, 6 };

    /// <summary>
    /// Must run before the first SceneManager.LoadScene, as Main does. Gameplay2 and Gameplay3 map
    /// to the same builder, so all three gameplay scenes hold identical objects.
    /// </summary>
    public static void Register()
    {
        SceneManager.sceneBuilders["Startup"] = Startup;
        SceneManager.sceneBuilders["MainMenu"] = MainMenu;
        SceneManager.sceneBuilders["Gameplay"] = Gameplay;
        SceneManager.sceneBuilders["Gameplay2"] = Gameplay;
        SceneManager.sceneBuilders["Gameplay3"] = Gameplay;
    }

    /// <summary>
    /// Parents with worldPositionStays false, so positions set later through localPosition are
    /// relative to the parent. Activation comes after parenting, and panels that a script must open
    /// are created inactive.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Appends RectTransform to whatever components are asked for, so every canvas element gets
    /// one.
    /// </summary>
    static GameObject UI(string name, Transform parent = null, bool active = true, params Type[] components) =>
        Obj(name, parent, active, components.Append(typeof(RectTransform)).ToArray());

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = UI(name, parent, true, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The caption goes on a child named "Label". Player.Screen finds it with
    /// GetComponentInChildren&lt;Text&gt; and prints it, for example "[Play: PLAY]", and it skips
    /// the caption's own line because its parent has a Button.
    /// </summary>
    static GameObject Button(string name, Transform parent, string text = null, bool active = true)
    {
        GameObject button = UI(name, parent, active, typeof(Image), typeof(Button));
        if (text != null) Label("Label", button.transform, text);
        return button;
    }

    /// <summary>
    /// Flags an object as a prefab asset, for fields that take a template rather than a live
    /// object. These objects are still created active in the scene unless built inactive.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        go.isPrefabAsset = true;
        return go;
    }

    /// <summary>
    /// Art and sound are blank, so a clip is only a named object.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>Sets an inspector field that the script keeps private ([SerializeField]).</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// The first scene: loading object, startup script, ads, the latest-game reader and the
    /// achievements manager with its unlock message template.
    /// </summary>
    static void Startup()
    {
        GameObject loading = Obj("Loading", null, true, typeof(Loading));
        Obj("StartupScene", null, true, typeof(StartupScene)).GetComponent<StartupScene>().loading = loading;
        Obj("AdsManager", null, true, typeof(AdsManager));
        // latestGameUrl is read when the scene is built, not at startup. A --latest-game value
        // that Main sets before loading "Startup" therefore takes effect.
        Obj("ReadXMLData", null, true, typeof(ReadXMLData)).GetComponent<ReadXMLData>().url = latestGameUrl;

        var manager = Obj("AchievementsManager", null, true, typeof(AchievementsManager)).GetComponent<AchievementsManager>();
        manager.canvasObj = UI("AchievementsCanvas", manager.transform);
        manager.data = ScriptableObject.CreateInstance<AchievementsData>();
        // Reads the achievement definitions from the Data folder next to the executable
        // (AppContext.BaseDirectory), not from the --data folder. If the file is missing,
        // ReadAllText throws while the scene is built.
        manager.data.gameAchievements = JsonUtility.FromJson<DataLoader>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "AchievementsData.json"))).itemList;
        // fileName is private on AchievementsManager, so it goes through Set's reflection. A
        // misspelled field name makes GetField return null and the call fail.
        Set(manager, "fileName", "Achievements.json");

        // The unlock message template: a Panel child holding Title, Icon and Type. All four
        // private fields are filled by reflection, with a start position 300 units above the
        // origin.
        GameObject message = Prefab(UI("UnlockMessage", null, true, typeof(UnlockMessage)));
        Transform panel = UI("Panel", message.transform).transform;
        Set(message.GetComponent<UnlockMessage>(), "startPosition", new Vector3(0f, 300f, 0f));
        Set(message.GetComponent<UnlockMessage>(), "title", Label("Title", panel));
        Set(message.GetComponent<UnlockMessage>(), "icon", UI("Icon", panel, true, typeof(Image)).GetComponent<Image>());
        Set(message.GetComponent<UnlockMessage>(), "messageType", Label("Type", panel));
        Set(manager, "unlockMessagePrefab", message.GetComponent<UnlockMessage>());
    }

    /// <summary>
    /// The main menu: camera, canvas, sound, the menu controller and every panel it switches
    /// between. Only TopBar and MainMenu start active.
    /// </summary>
    static void MainMenu()
    {
        Obj("Main Camera", null, true, typeof(Camera)).tag = "MainCamera";
        GameObject canvas = UI("Canvas");

        // Adds two AudioSources to the one object. Index 0 of GetComponentsInChildren(true)
        // becomes the music source and index 1 the effects source, by the order they were added.
        var sound = Obj("SoundControl", null, true, typeof(SoundControl), typeof(AudioSource), typeof(AudioSource)).GetComponent<SoundControl>();
        sound.mainMenuMusicManager = sound.GetComponentsInChildren<AudioSource>(true)[0];
        sound.mainMenuSoundManager = sound.GetComponentsInChildren<AudioSource>(true)[1];
        sound.buttonClickSound = Clip("ButtonClick");
        sound.homeMusic = Clip("HomeMusic");
        sound.storeMusic = Clip("StoreMusic");
        sound.missionSelectionMusic = Clip("MissionSelectionMusic");
        sound.PurchaseSound = Clip("Purchase");
        sound.typingSound = Clip("Typing");

        var menu = Obj("MainMenu_Controller", null, true, typeof(MainMenu_Controller)).GetComponent<MainMenu_Controller>();
        menu.canvas = canvas;
        Transform top = UI("TopBar", canvas.transform).transform;
        menu.screenName = Label("ScreenName", top, "MAIN MENU");
        menu.cashText = Label("Cash", top);

        menu.mainMenu = UI("MainMenu", canvas.transform);
        // Only the Play button gets the slide-in animation: start 400 units to the left, wait 0.2,
        // speed 0.5.
        var slide = Button("Play", menu.mainMenu.transform, "PLAY").AddComponent<UIElementAnimationController>();
        slide.startPos = new Vector3(-400f, 0f, 0f);
        slide.startWait = 0.2f;
        slide.speed = 0.5f;
        // The captions are the upper-cased names, for example "DailyBonus" shows "DAILYBONUS". A
        // player's "press NAME" and "Object:" prefix match the name, not the caption.
        foreach (string name in new[] { "Store", "Mission", "Settings", "Achievements", "DailyBonus", "MoreGames", "RateUs", "PrivacyPolicy" })
            Button(name, menu.mainMenu.transform, name.ToUpper());
        menu.unlockallButton = Button("UnlockAll", menu.mainMenu.transform, "UNLOCK ALL");
        menu.removeAdsButton = Button("RemoveAds", menu.mainMenu.transform, "REMOVE ADS");
        // Screen prints the RawImage's size only once a texture has been assigned to it.
        UI("LatestGame", menu.mainMenu.transform, true, typeof(RawImage), typeof(Button), typeof(LatestGame));

        // Starts inactive. The 3D sniper models are parented under it, one per store slot.
        menu.snipers3D = Obj("Snipers3D", null, false, typeof(Rotation));
        menu.store = UI("Store", canvas.transform, false, typeof(WeaponSelection));
        menu.guns = UI("Guns", menu.store.transform);
        var store = menu.store.GetComponent<WeaponSelection>();
        // The store arrays are parallel by gun index 0 to 4, so gunPrices[i], guns[i],
        // gunSpecs[i], gunButtons[i] and priceTexts[i] all describe the same sniper. Sniper 0
        // costs 0.
        store.gunPrices = new[] { 0, 1000, 2000, 3500, 5000 };
        store.guns = new GameObject[5];
        store.gunSpecs = new GameObject[5];
        store.gunButtons = new Image[5];
        store.priceTexts = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            store.guns[i] = Obj("Sniper" + i, menu.snipers3D.transform);
            // Stats grow with the index. For i = 2 this reads "Sniper 2: damage 80, zoom x8".
            store.gunSpecs[i] = Label("Specs" + i, menu.store.transform, "Sniper " + i + ": damage " + (60 + 10 * i) + ", zoom x" + (4 + 2 * i)).gameObject;
            GameObject button = Button("Gun" + i, menu.guns.transform, "SNIPER " + i);
            UI("Icon", button.transform, true, typeof(Image));
            UI("Selected", button.transform, false);
            // The price label sits inside an inactive "Locked" child, so it shows only when a
            // script activates Locked. "Selected" likewise starts hidden.
            store.priceTexts[i] = Label("Price", UI("Locked", button.transform, false).transform);
            store.gunButtons[i] = button.GetComponent<Image>();
        }
        store.buyButton = Button("Buy", menu.store.transform, "BUY");
        store.selectButton = Button("Select", menu.store.transform, "SELECT");
        store.cashText = Label("StoreCash", menu.store.transform);
        store.inappPopup = UI("InAppPopup", menu.store.transform, false);
        Label("Message", store.inappPopup.transform, "Not enough cash. Buy this sniper?");

        menu.missions = UI("Missions", canvas.transform, false);
        foreach (string name in new[] { "NightMission", "DayMission", "SnowMission" })
            Button(name, menu.missions.transform, name.ToUpper());
        menu.exit = UI("Exit", canvas.transform, false);
        Label("Message", menu.exit.transform, "Do you want to exit?");
        menu.moreGames = UI("MoreGames", canvas.transform, false);
        Label("Message", menu.moreGames.transform, "See more games?");

        menu.settings = UI("Settings", canvas.transform, false);
        // The settings toggles are wired to SoundControl, not to the menu controller.
        sound.musicOnButton = Button("MusicOn", menu.settings.transform, "MUSIC ON");
        sound.musicOffButton = Button("MusicOff", menu.settings.transform, "MUSIC OFF");
        sound.soundOnButton = Button("SoundOn", menu.settings.transform, "SOUND ON");
        sound.soundOffButton = Button("SoundOff", menu.settings.transform, "SOUND OFF");

        menu.achievements = UI("Achievements", canvas.transform, false, typeof(AchievementsUI));
        AchievementsScreen(menu.achievements.GetComponent<AchievementsUI>());

        // The panel carries both LevelSelection and levelSelection, two distinct component types.
        // Each level button calls into both.
        menu.levelSelection = UI("LevelSelection", canvas.transform, false, typeof(LevelSelection), typeof(levelSelection));
        var levels = menu.levelSelection.GetComponent<LevelSelection>();
        var level = menu.levelSelection.GetComponent<levelSelection>();
        levels.nightMissions = UI("NightMissions", menu.levelSelection.transform);
        levels.dayMissions = UI("DayMissions", menu.levelSelection.transform);
        levels.snowMissions = UI("SnowMissions", menu.levelSelection.transform);
        GameObject[] groups = { levels.nightMissions, levels.dayMissions, levels.snowMissions };
        levels.missions = new LevelSelection.Missions[3];
        // Builds one group of level buttons per mission, captioned 1-based while the handlers get
        // the 0-based index.
        for (int m = 0; m < 3; m++)
        {
            levels.missions[m] = new LevelSelection.Missions { levels = new GameObject[levelsPerMission[m]] };
            for (int l = 0; l < levelsPerMission[m]; l++)
            {
                // Copies the loop variable, because a for-loop variable is shared by all
                // iterations. Without the copy, every listener would see the final value of l, so
                // all buttons would pass count instead of their own index.
                int n = l;
                // Names repeat across the three groups. "press Level 1" finds the first active
                // one, which depends on which group is shown.
                GameObject button = levels.missions[m].levels[l] = Button("Level " + (l + 1), groups[m].transform, (l + 1).ToString());
                // The listeners run in the order added: levelSelection.LeveL first, then
                // LevelSelection.LevelsClick.
                button.GetComponent<Button>().onClick.AddListener(() => level.LeveL(n));
                button.GetComponent<Button>().onClick.AddListener(() => levels.LevelsClick(n));
            }
        }

        menu.dailyBonus = UI("DailyBonus", canvas.transform, false, typeof(DailyBonusUiController));
        var bonus = menu.dailyBonus.GetComponent<DailyBonusUiController>();
        // Seven rewards for days 1 to 7, index 0 being day 1, matching the seven-gift week that
        // CheckDailyBonuns counts. Each Day image gets its own Amount label and Collect button.
        bonus.RewardAmount = new[] { 100, 200, 300, 400, 500, 750, 1000 }.ToList();
        bonus.RewardImages = Enumerable.Range(1, 7).Select(day =>
        {
            GameObject image = UI("Day" + day, menu.dailyBonus.transform, true, typeof(Image));
            Label("Amount", image.transform);
            Button("Collect", image.transform, "COLLECT");
            return image;
        }).ToList();
        // The coin effect is a template object. The coin sound, like every clip here, is blank.
        bonus.CoinsEffect = Prefab(Obj("CoinsEffect"));
        bonus.CoinSound = Clip("Coins");
        // The checker's Start opens this panel when a gift is due, so the panel itself is built
        // inactive.
        Obj("CheckDailyBonus", null, true, typeof(CheckDailyBonuns)).GetComponent<CheckDailyBonuns>().dailyBonusPanel = menu.dailyBonus;

        // The menu's own loading panel, distinct from the Startup scene's Loading object, with a
        // rotating spinner.
        menu.loading = UI("Loading", canvas.transform, false, typeof(Loading));
        Label("Message", menu.loading.transform, "LOADING...");
        UI("Spinner", menu.loading.transform, true, typeof(RotationScript));
    }

    /// <summary>
    /// The achievement row template is built inactive with its private fields set by reflection.
    /// AchievementsUI gets the template, the list parent, the progress filler, the ratio text and a
    /// completed-count badge.
    /// </summary>
    static void AchievementsScreen(AchievementsUI ui)
    {
        GameObject row = Prefab(UI("AchievementRow", null, false, typeof(AchievementItem)));
        var item = row.GetComponent<AchievementItem>();
        Set(item, "title", Label("Title", row.transform));
        Set(item, "count", Label("Count", row.transform));
        Set(item, "reward", Label("Reward", row.transform));
        Set(item, "icon", UI("Icon", row.transform, true, typeof(Image)).GetComponent<Image>());
        Set(item, "rewardButton", Button("Collect", row.transform, "COLLECT"));
        Set(item, "collectedObject", Label("Collected", row.transform, "COLLECTED").gameObject);
        Set(item, "progressObject", Label("InProgress", row.transform, "IN PROGRESS").gameObject);
        Set(ui, "itemPrefab", item);
        Set(ui, "uiGroup", UI("List", ui.transform).transform);
        Set(ui, "filler", UI("Filler", ui.transform, true, typeof(Image)).GetComponent<Image>());
        Set(ui, "ratioText", Label("Ratio", ui.transform));
        GameObject badge = UI("CompletedBadge", ui.transform);
        Label("Count", badge.transform);
        Set(ui, "completedCounter", badge);
        Button("Back", ui.transform, "BACK");
    }

    /// <summary>
    /// The gameplay scene: the player with its cameras, HUD and dialogues, the scene controller,
    /// the health pickup and the LevelManager holding three missions of levels.
    /// </summary>
    static void Gameplay()
    {
        GameObject canvas = UI("Canvas");
        // Tagged "Player", which ShipEnemy.doFire uses to find the target whose hitPoints it
        // lowers.
        GameObject player = Obj("Player", null, true, typeof(FPSPlayer), typeof(TriggerCheckScript), typeof(BoxCollider));
        player.tag = "Player";
        // The main camera follows the player as its child, and the weapon camera is a child of the
        // main camera. The weapon and objective cameras start inactive.
        GameObject mainCamera = Obj("Main Camera", player.transform, true, typeof(Camera));
        mainCamera.tag = "MainCamera";
        GameObject weaponCamera = Obj("WeaponCamera", mainCamera.transform, false, typeof(Camera));
        GameObject objectiveCamera = Obj("ObjectiveCamera", null, false, typeof(Camera));
        GameObject fade = Prefab(Obj("LevelLoadFade", null, true, typeof(LevelLoadFade)));

        // The HUD starts hidden; the timer, health text and zoom slider all live under it.
        GameObject hud = UI("UIHud", canvas.transform, false);
        Text timer = Label("Timer", hud.transform);
        // Health shows through a GUIText, which Screen prints with its colour.
        var healthText = UI("Health", hud.transform, true, typeof(GUIText), typeof(HealthText)).GetComponent<HealthText>();
        // The zoom range runs 1 to 10, and the label below starts at "X 1.00".
        var slider = UI("ZoomSlider", hud.transform, true, typeof(Slider)).GetComponent<Slider>();
        slider.minValue = 1f;
        slider.maxValue = 10f;

        GameObject objective = UI("ObjectiveDialogue", canvas.transform);
        Text title = Label("Title", objective.transform);
        var typing = UI("Objective", objective.transform, true, typeof(Text), typeof(AutoTyping)).GetComponent<AutoTyping>();
        typing.text = typing.GetComponent<Text>();
        typing.typingSpeed = 0.02f;
        typing.gameplaySound = true;

        // Two AudioSources again: index 0 is music, with the gameplay clip preset, and index 1 is
        // effects.
        var game = Obj("GameSceneController", null, true, typeof(GameSceneController), typeof(AudioSource), typeof(AudioSource)).GetComponent<GameSceneController>();
        game.Canvas = canvas;
        game.UIHud = hud;
        game.ObjectiveDia = objective;
        game.autoTyping = typing;
        game.mainPlayer = player.transform;
        game.levelLoadFadeObj = fade;
        game.fovSlider = slider;
        game.SliderText = Label("Zoom", hud.transform, "X 1.00");
        // The listener ignores the event's value and calls ZoomFOVSlider with no arguments.
        slider.onValueChanged.AddListener(value => game.ZoomFOVSlider());
        game.LevelFailedDia = UI("LevelFailed", canvas.transform, false);
        game.levelfainedHintDetail = Label("Hint", game.LevelFailedDia.transform);
        game.levelComplete = UI("LevelComplete", canvas.transform, false);
        game.cashText = Label("Reward", game.levelComplete.transform);
        game.headShotText = Label("HeadShots", game.levelComplete.transform);
        game.doubleRewardButton = Button("DoubleReward", game.levelComplete.transform, "DOUBLE REWARD");
        // The "No video available" notice carries a DisableObject with time 2.
        game.adNotAvailable = UI("AdNotAvailable", canvas.transform, false, typeof(DisableObject));
        game.adNotAvailable.GetComponent<DisableObject>().time = 2f;
        Label("Message", game.adNotAvailable.transform, "No video available");
        game.PauseDia = UI("Pause", canvas.transform, false);
        Label("Message", game.PauseDia.transform, "PAUSED");
        game.GameplayMusic = game.GetComponentsInChildren<AudioSource>(true)[0];
        game.gamePlaySounds = game.GetComponentsInChildren<AudioSource>(true)[1];
        game.GameplayMusic.clip = Clip("GameplayMusic");
        game.buttonPressSound = Clip("ButtonPress");
        game.typingSound = Clip("Typing");
        game.levelCompleteMusic = Clip("LevelCompleteMusic");
        game.LevelFailedMusic = Clip("LevelFailedMusic");

        var health = Obj("HealthRewardHandler", null, true, typeof(HealthRewardHandler)).GetComponent<HealthRewardHandler>();
        health.player = player.GetComponent<FPSPlayer>();
        health.healthText = healthText;
        health.healthPopup = UI("HealthPopup", canvas.transform, false);
        Label("Message", health.healthPopup.transform, "Low health! Watch a video for full health?");

        // The pickup starts 20 units up. Its parachute scale tween is disabled, and both particle
        // objects are inactive until the script turns them on.
        var parachute = Obj("HealthParachute", null, true, typeof(healthParachute), typeof(BoxCollider), typeof(MeshRenderer), typeof(AudioSource)).GetComponent<healthParachute>();
        parachute.transform.position = new Vector3(5f, 20f, 10f);
        parachute.parachute = Obj("Parachute", parachute.transform, true, typeof(TweenScale));
        parachute.parachute.GetComponent<TweenScale>().enabled = false;
        parachute.particles = Obj("LandingParticles", parachute.transform, false);
        parachute.collectParticles = Obj("CollectParticles", parachute.transform, false);
        Obj("Marker", parachute.transform, true, typeof(LookAtCamera));
        // Tags the ground and the failure volume so that tag checks on contact can tell them
        // apart.
        Obj("Ground", null, true, typeof(BoxCollider)).tag = "Ground";
        Obj("LevelFailedCollider", null, true, typeof(BoxCollider)).tag = "LevelFailedCollider";
        Obj("OffScreenIndicator", null, true, typeof(Greyman.OffScreenIndicator));

        var manager = Obj("LevelManager", null, true, typeof(LevelManager)).GetComponent<LevelManager>();
        manager.canvasObj = canvas;
        manager.MainCamera = mainCamera.transform;
        manager.mainplayer = player.transform;
        manager.objectiveTitle = title;
        manager.objectiveCamera = objectiveCamera.transform;
        manager.weaponCamera = weaponCamera;
        manager.levelLoadFadeObj = fade;
        // Five guns, matching the store's five slots, under the weapon camera and all inactive, so
        // a script has to activate the chosen one.
        manager.Guns = Enumerable.Range(0, 5).Select(i => Obj("Sniper" + i, weaponCamera.transform, false, typeof(WeaponBehavior))).ToArray();
        // One dead-body template with a Rigidbody spine, shared by every civilian in every level.
        GameObject deadBody = Prefab(Obj("DeadBody"));
        Obj("Spine", deadBody.transform, true, typeof(Rigidbody));
        manager.mission = Enumerable.Range(0, 3).Select(m => Mission(m, player.transform, timer, deadBody)).ToArray();
    }

    /// <summary>
    /// Builds one mission: an inactive root with one inactive level per levelsPerMission entry. The
    /// per-level arrays are parallel by level index.
    /// </summary>
    static Missions Mission(int m, Transform player, Text timer, GameObject deadBody)
    {
        int count = levelsPerMission[m];
        var mission = new Missions
        {
            currentMission = Obj("Mission" + (m + 1), null, false),
            Level = new GameObject[count], levelObjects = new GameObject[count], objectiveObjects = new GameObject[count],
            TargetEnemy = new Transform[count], levelObjectiveText = new string[count], titles = new string[count], levelHintText = new string[count]
        };
        for (int l = 0; l < count; l++)
        {
            GameObject level = mission.Level[l] = Obj("Level" + (l + 1), mission.currentMission.transform, false, typeof(LevelContol));
            // Levels are laid out in a grid, 100 units apart. Mission index 1, level index 2 sits
            // at (200, 0, 100).
            level.transform.position = new Vector3(100f * l, 0f, 100f * m);
            var control = level.GetComponent<LevelContol>();
            control.player = player;
            control.playerPostion = Obj("Spawn", level.transform).transform;
            // Reward grows 100 per level and 50 per mission: m = 1, l = 2 gives 300 + 50 = 350.
            control.levelScore = 100 * (l + 1) + 50 * m;
            control.LevelTime = 60;
            control.timerText = timer;
            control.camX = 3f;
            control.camY = 2f;
            control.camZ = -6f;
            // Each level starts the view turned 15 degrees further on y: level index 3 gets 45.
            control.startRotationAngles = new Vector3(0f, 15f * l, 0f);

            // The level's enemies, civilian and destination live under LevelObjects, which starts
            // inactive. The shared destination is 10 right and 30 ahead of the level.
            GameObject objects = mission.levelObjects[l] = Obj("LevelObjects", level.transform, false);
            mission.objectiveObjects[l] = Obj("ObjectiveMarker", level.transform, false);
            Transform destination = Obj("Destination", objects.transform).transform;
            destination.localPosition = new Vector3(10f, 0f, 30f);
            // Two enemies per level. The walk type cycles through enum values 0 to 3 by level,
            // offset by one for the second enemy: l = 5 gives 1 and 2. The first enemy fires back
            // and the second runs.
            control.enemies = new[] { Enemy(objects.transform, "Enemy1", destination, (enemyType)(l % 4), type.Shooter), Enemy(objects.transform, "Enemy2", destination, (enemyType)((l + 1) % 4), type.Walker) };
            // totalKill equals the enemy count, 2, so the civilian is not counted. The objective
            // text below quotes the same number.
            control.totalKill = control.enemies.Length;
            // The level's target is always the first enemy, the Shooter.
            mission.TargetEnemy[l] = control.enemies[0].transform;

            // The hostage stands 6 to the left and 35 ahead, walks toward the same destination the
            // enemies run to, and is marked for the off-screen indicator.
            var civilian = Obj("Civilian", objects.transform, true, typeof(Animator), typeof(NavMeshAgent), typeof(RoumerWalk)).GetComponent<RoumerWalk>();
            civilian.transform.localPosition = new Vector3(-6f, 0f, 35f);
            civilian.R_Type = RoumerType.Hostage;
            civilian.Agent = civilian.GetComponent<NavMeshAgent>();
            civilian.Anim = civilian.GetComponent<Animator>();
            civilian.destination = destination;
            civilian.deadBody = deadBody;
            civilian.showOffScreen = true;
            control.roumer = new[] { civilian.gameObject };

            mission.titles[l] = "MISSION " + (m + 1) + " - LEVEL " + (l + 1);
            mission.levelObjectiveText[l] = "Eliminate the " + control.totalKill + " armed targets before the time runs out. Do not harm the hostage.";
            mission.levelHintText[l] = "Hint: take the shooter first, the others run when you fire.";
        }
        return mission;
    }

    /// <summary>
    /// Builds one enemy with an EnemyController for movement and health and a ShipEnemy for its
    /// reaction to the player's shot. Both share one agent, audio source and fire clip.
    /// </summary>
    static GameObject Enemy(Transform parent, string name, Transform destination, enemyType walk, type reaction)
    {
        GameObject enemy = Obj(name, parent, true, typeof(Animator), typeof(NavMeshAgent), typeof(AudioSource), typeof(EnemyController), typeof(ShipEnemy));
        // Positions are relative to LevelObjects: Enemy1 at x 0, any other name at x 4, both 40
        // ahead.
        enemy.transform.localPosition = new Vector3(name == "Enemy1" ? 0f : 4f, 0f, 40f);
        Obj("Spine", enemy.transform, true, typeof(Rigidbody));
        var controller = enemy.GetComponent<EnemyController>();
        controller.typeOfEnemy = walk;
        controller.agent = enemy.GetComponent<NavMeshAgent>();
        controller.Anim = enemy.GetComponent<Animator>();
        controller.AudioManager = enemy.GetComponent<AudioSource>();
        controller.destinationPoint = destination;
        // ShipEnemy reads this value and does nothing once it drops to 0 or below.
        controller.TotalHelath = 100f;
        controller.FireSound = Clip("EnemyFire");
        controller.DeadSound = Clip("EnemyDeath");
        var ship = enemy.GetComponent<ShipEnemy>();
        ship.enemy_Type = reaction;
        ship.agent = controller.agent;
        ship.destination = destination;
        ship.audioSource = controller.AudioManager;
        ship.fireSound = controller.FireSound;
        // Each doFire subtracts this from FPSPlayer.hitPoints, so 4 shots remove 100.
        ship.fireDamage = 25f;
        return enemy;
    }
}
