/*
 * A ScriptableObject list of ItemData holds the achievement definitions. Each item's ItemValue
 * holds the mutable progress, which AchievementsManager saves and restores by list position.
 * valueOfReward defaults to 100.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "AchievementsData", menuName = "AchievementsData")]
public class AchievementsData : ScriptableObject
{

    [Header("---Achievements----")]
    [Space]
    public List<ItemData> gameAchievements;
}

[Serializable]
public class DataLoader
{
    public List<ItemData> itemList;
}

[Serializable]
public class ItemData
{
    public string Title;
    public string description;
    public int max;
    public Sprite icon;
    public AchievementType type;
    public int valueOfReward = 100;
    public ItemValue values;
}

[Serializable]
public class ItemValue
{
    public int current;
    public bool isCompleted;
    public bool isRewadCollect;
}
