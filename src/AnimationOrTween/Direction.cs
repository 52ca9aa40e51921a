namespace AnimationOrTween
{
	/// <summary>
	/// The direction to play the animation in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are sign values, -1 and 1.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
