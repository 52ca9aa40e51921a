public enum AchievementType
{
	EnemyKill,
	HeadShot
}
