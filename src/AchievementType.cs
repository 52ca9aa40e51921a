/// <summary>
/// Kinds of tracked progress; achievements match on this value and PlayerPrefs keys use its name.
/// </summary>
[System.Serializable]
public enum AchievementType
{
    TotalKillsFps,
    TotalKillsTowerDefence,
    TotalKillsOpenWorld,
    HeadShots,
    FlyingKills,
    BombKills,
    KnifeKills,
    PetrolBomberKills,
    MachinGunKills,
    RPGKills,
    GrenadeKills,
    FPSSurvived,
    TowerDefenceSurvived,
    OpenWorldSurvived
}
