/// <summary>
/// Enemy behaviour kinds, with idle as the default zero value.
/// </summary>
public enum enemyType
{
	idle,
	Walker,
	Runner,
	Croucher
}
