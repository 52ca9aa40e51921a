// The start: a console host doing Unity's part for the game's scripts. It loads "Startup", runs frames
// on a fixed step, takes each typed line as a player's act and prints the game's log and what the screen
// shows. Options: --data DIR (the data folder: PlayerPrefs and the achievements file), --latest-game URL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
            if (args[i] == "--latest-game") Scenes.latestGameUrl = args[i + 1];
        }
        Scenes.Register();
        SceneManager.LoadScene("Startup");
        Engine.Run(0.5f);
        Console.Write(Player.Log() + Player.Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            line = line.Trim();
            if (line == "quit") break;
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.Write(Player.Act(line));
        }
        return 0;
    }
}

/// <summary>
/// A player's acts, one typed line each:
///   [Object:]Component[#n].Method [args]   a button's On Click handler, on the nth active such component
///   press NAME                             a click on the named button (its listeners)
///   slide NAME VALUE                       moves the named slider
///   contact NAME OTHER                     NAME touches OTHER (OnTriggerEnter and OnCollisionEnter)
///   wait SECONDS                           lets time run
/// </summary>
public static class Player
{
    public static string Act(string line)
    {
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "press":
                    Button button = Find(rest).GetComponent<Button>();
                    if (button.interactable) button.onClick.Invoke();
                    else Debug.Log(rest + " is not interactable");
                    break;
                case "slide":
                    int cut = rest.LastIndexOf(' ');
                    Find(rest.Substring(0, cut)).GetComponent<Slider>().value = float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture);
                    break;
                case "contact":
                    string[] names = rest.Split(' ');
                    GameObject other = Find(names[1]);
                    Find(names[0]).SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                    Find(names[0]).SendMessage("OnCollisionEnter", new Collision(other));
                    break;
                default:
                    Click(words[0], rest.Length == 0 ? new string[0] : rest.Split(' '));
                    break;
            }
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        catch (Exception e)
        {
            Debug.Log("Can't do that: " + e.Message);
        }
        if (words[0] != "wait") Engine.Run(0.25f);
        return Log() + Screen();
    }

    static void Click(string target, string[] args)
    {
        string objectName = target.Contains(':') ? target.Split(':')[0] : null;
        target = target.Substring(target.IndexOf(':') + 1);
        string typeName = target.Substring(0, target.LastIndexOf('.'));
        string method = target.Substring(target.LastIndexOf('.') + 1);
        int nth = typeName.Contains('#') ? int.Parse(typeName.Split('#')[1]) : 1;
        typeName = typeName.Split('#')[0];
        Component component = Active().Where(g => objectName == null || g.name == objectName)
            .Select(g => g.GetComponent(typeName)).Where(c => c != null).Skip(nth - 1).FirstOrDefault()
            ?? throw new InvalidOperationException("no active " + typeName + " on screen");
        MethodInfo m = component.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length >= args.Length);
        m.Invoke(component, m.GetParameters().Select((p, i) => i >= args.Length ? (p.HasDefaultValue ? p.DefaultValue : null)
            : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    static GameObject Find(string name) =>
        Active().FirstOrDefault(g => g.name == name) ?? throw new InvalidOperationException("no active " + name + " on screen");

    public static IEnumerable<GameObject> Active() => Engine.ActiveObjects();

    /// <summary>The log since it was last read, each line once with its count.</summary>
    public static string Log()
    {
        var text = new StringBuilder();
        foreach (var line in Debug.lines.GroupBy(l => l))
            text.AppendLine("  log: " + line.Key + (line.Count() > 1 ? " (x" + line.Count() + ")" : ""));
        Debug.lines.Clear();
        return text.ToString();
    }

    /// <summary>What the screen shows: the active buttons and texts, images and what plays.</summary>
    public static string Screen()
    {
        var text = new StringBuilder("== " + SceneManager.GetActiveScene().name + "  time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture)
            + (Time.timeScale == 0f ? " (frozen)" : "") + "\n");
        text.AppendLine("  panels: " + string.Join(", ", Active().Where(g => g.transform.parent != null && g.transform.parent.name == "Canvas").Select(g => g.name)));
        foreach (GameObject g in Active())
        {
            Transform parent = g.transform.parent;
            string path = (parent != null ? parent.name + "/" : "") + g.name;
            Text label = g.GetComponent<Text>();
            GUIText guiText = g.GetComponent<GUIText>();
            RawImage image = g.GetComponent<RawImage>();
            Button button = g.GetComponent<Button>();
            if (button != null)
            {
                Text caption = g.GetComponentInChildren<Text>();
                text.AppendLine("  [" + g.name + (caption != null ? ": " + caption.text : "") + "]" + (button.interactable ? "" : " (locked)"));
            }
            else if (label != null && (parent == null || parent.GetComponent<Button>() == null))
                text.AppendLine("  " + path + ": " + label.text);
            if (guiText != null) text.AppendLine("  " + path + ": " + guiText.text + " (" + guiText.color + ")");
            if (image != null && image.texture != null) text.AppendLine("  " + path + ": image " + image.texture.width + "x" + image.texture.height);
            foreach (AudioSource source in g.GetComponentsInChildren<AudioSource>().Where(s => s.gameObject == g && s.isPlaying))
                text.AppendLine("  music: " + source.clip);
        }
        return text.ToString();
    }
}
