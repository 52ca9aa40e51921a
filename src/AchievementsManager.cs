/*
 * Keeps one persistent achievements manager that advances progress, shows unlock pop-ups and saves
 * progress as JSON. Progress lives in the ItemValue objects of data.gameAchievements. Save gathers
 * them in list order into a file under the persistent data path, and Load, run from Start, writes
 * them back by position. The completed and collected counters push each change to an
 * AchievementsUI once ShowStartDetail has attached one.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class AchievementsManager : MonoBehaviour
{

    public GameObject canvasObj;

    [SerializeField] private string fileName;
    [SerializeField] private UnlockMessage unlockMessagePrefab;

    public AchievementsData data;
    public static AchievementsManager Instance;

    [HideInInspector] public AchievementsUI ui;

    private int tempCompleted;
    private int tempCollected;

    private int maxItems;

    [System.Serializable]
    private class SavedValues
    {
        public List<ItemValue> values;
    }

    /// <summary>
    /// The first instance survives scene loads; any later copy destroys its own GameObject at once,
    /// so Instance stays the first one.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
        Load();
    }

    public int CompletedCount
    {
        get
        {
            return tempCompleted;
        }
        set
        {
            // Setting either counter updates the attached UI immediately, so ++ and -- elsewhere
            // refresh the screen too.
            tempCompleted = value;
            if (ui)
            {
                ui.ShowCompleted(tempCompleted);
            }
        }
    }

    public int CollectedCount
    {
        get
        {
            return tempCollected;
        }
        set
        {
            tempCollected = value;
            if (ui)
            {
                ui.ShowCollected(tempCollected, maxItems);
            }
        }
    }

    /// <summary>
    /// Recounts from zero: an item counts as collected if its reward is claimed, otherwise as
    /// completed if finished, never both. E.g. one claimed, one finished and one in progress give
    /// collected 1, completed 1 and a ratio of 1/3.
    /// </summary>
    public void ShowStartDetail(AchievementsUI _ui)
    {
        ui = _ui;
        maxItems = data.gameAchievements.Count;
        CollectedCount = 0;
        CompletedCount = 0;
        foreach (ItemData item in data.gameAchievements)
        {
            if (item.values.isRewadCollect)
            {
                Instance.CollectedCount ++;
            }
            else if (item.values.isCompleted)
            {
                Instance.CompletedCount ++;
            }
        }
        _ui.ShowCollected(CollectedCount, maxItems);
        _ui.ShowCompleted(CompletedCount);
    }

    /// <summary>
    /// Get lists each achievement's ItemValue in list order; set assigns saved values back by
    /// index, so the list order must match the order they were saved in.
    /// </summary>
    List<ItemValue> ValueList
    {
        get
        {
            List<ItemValue> values = new List<ItemValue>();
            foreach (ItemData achievement in data.gameAchievements)
            {
                values.Add(achievement.values);
            }
            return values;
        }
        set
        {
            for (int i = 0; i < value.Count; i++)
            {
                data.gameAchievements[i].values = value[i];
            }
        }
    }

    /// <summary>
    /// Only the first unfinished item of the given type advances, and the loop returns after saving
    /// it. Reaching max spawns an UnlockMessage under canvasObj and raises CompletedCount.
    /// </summary>
    public void UpdateAchievements(AchievementType _dataType, int addValue)
    {
        foreach (ItemData item in data.gameAchievements)
        {
            if (!item.values.isCompleted && item.type == _dataType && item.values.current < item.max)
            {
                item.values.current = item.values.current + addValue;

                if (item.values.current >= item.max)
                {
                    UnlockMessage unLM = Instantiate<UnlockMessage>(unlockMessagePrefab, canvasObj.transform);
                    unLM.transform.localScale = Vector3.one;
                    unLM.transform.SetAsLastSibling();
                    unLM.Show(item.Title, item.icon, "Achievement Unlocked");
                    CompletedCount++;
                }

                Save();
                return;
            }
        }
    }

    public void TestAchievements( )
    {
        // Random.Range on ints excludes its upper bound, so 0 to 13 covers all 14 types.
        UpdateAchievements((AchievementType)UnityEngine.Random.Range(0, 14), 1);
    }



    public void PlayerPrefSave(ItemData _item)
    {
        // Keys join "Ach", the type name and a suffix, e.g. "AchHeadShotsValue";
        // PlayerPrefGetValue reads the same keys with defaults 0 and false.
        PlayerPrefs.SetInt("Ach" + _item.type.ToString() + "Value", _item.values.current);
        PlayerPrefs.SetInt("Ach" + _item.type.ToString() + "Completed", _item.values.isCompleted ? 1 : 0);
        PlayerPrefs.SetInt("Ach" + _item.type.ToString() + "Collected", _item.values.isRewadCollect ? 1 : 0);
    }

    public ItemValue PlayerPrefGetValue(ItemData _item)
    {
        ItemValue temp = new ItemValue();
        temp.current = PlayerPrefs.GetInt("Ach" + _item.type.ToString() + "Value", 0);
        temp.isCompleted = PlayerPrefs.GetInt("Ach" + _item.type.ToString() + "Completed", 0) != 0;
        temp.isRewadCollect = PlayerPrefs.GetInt("Ach" + _item.type.ToString() + "Collected", 0) != 0;
        return temp;
    }

    public void Save()
    {
        SavedValues saved = new SavedValues();
        saved.values = ValueList;
        File.WriteAllText(FilePath, JsonUtility.ToJson(saved));
    }

    string FilePath
    {
        get
        {
            return Application.persistentDataPath + "//" + fileName;
        }
    }

    public void Load()
    {
        if (File.Exists(FilePath))
        {
            print("Exist");
            SavedValues saved = null;
            // A malformed file makes JsonUtility throw ArgumentException; it is logged and the
            // in-memory values stay as they were.
            try
            {
                saved = JsonUtility.FromJson<SavedValues>(File.ReadAllText(FilePath));
            }
            catch (System.ArgumentException)
            {
                print("Invalid data");
            }
            if (saved != null && saved.values != null)
            {
                ValueList = saved.values;
            }
        }
        else
        {
            print("not Exist");
        }
    }
}
