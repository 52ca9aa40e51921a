/// <summary>
/// Selects which transform property a tween drives: position, rotation or scale.
/// </summary>
public enum TweenType
{
	position,
	rotation,
	scale
}
