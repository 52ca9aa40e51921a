/// <summary>
/// Six enemy behaviour kinds, with idle as the default zero value.
/// </summary>
public enum type
{
	idle,
	Shooter,
	Walker,
	Smoker,
	Runner,
	Hostage_Crisiser
}
