using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, in a fresh world and data folder, and acts as the player.</summary>
static class Game
{
    public static string dataFolder;

    public static void Start(Action beforeStartup = null, string folder = null)
    {
        Engine.Reset();
        // Open generic types are skipped because their static fields can't be set, so
        // Singleton<GameController> is appended as a closed type to get its statics reset too.
        foreach (Type type in typeof(GameController).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).Append(typeof(Singleton<GameController>)))
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Application.persistentDataPath = dataFolder = folder ?? Path.Combine(Path.GetTempPath(), "sniper-tests", Guid.NewGuid().ToString("N"));
        Scenes.latestGameUrl = "Data/LatestGame.xml";
        Scenes.Register();
        // Runs after the reset and before Startup loads, so preferences set here are already in
        // place when the game starts.
        beforeStartup?.Invoke();
        SceneManager.LoadScene("Startup");
        Engine.Run(0.5f);
    }

    /// <summary>Acts and returns the log and the screen.</summary>
    public static string Act(params string[] lines) => string.Concat(lines.Select(Player.Act));

    public static string Screen => Player.Screen();

    public static T Find<T>(string objectName = null) where T : Component =>
        Player.Active().Where(g => objectName == null || g.name == objectName).Select(g => g.GetComponent<T>()).First(c => c != null);

    public static GameController Parts => GameController.Instance;
    public static MainMenu_Controller Menu => GameController.Instance.MM_Controller;

    public static void Unlocked(int mission, int levels)
    {
        PlayerPrefs.SetString("InitialSettings", "true");
        PlayerPrefs.SetInt("MissionMode_" + mission, levels);
    }

    /// <summary>From the menu into a mission's level, past the objective dialogue.</summary>
    public static void Play(int mission, int level, bool dismissObjective = true)
    {
        // The level argument is zero-based while the button label counts from one, so level 0
        // presses "Level 1".
        Act("MainMenu_Controller.MissionSelectionPress " + mission, "press Level " + (level + 1), "WeaponSelection.SelectButton", "wait 1");
        if (dismissObjective) Act("GameSceneController.ButtonPress ObjectiveDialogue", "wait 3");
    }
}
