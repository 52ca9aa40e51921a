namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the game object once the animation has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The animation will keep the game object enabled once the animation finishes.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// The animation will disable the game object once it finishes playing the animation in forward direction.
		/// </summary>

		DisableAfterForward = 1,

		/// <summary>
		/// The animation will disable the game object once it finishes playing in reverse.
		/// </summary>

		DisableAfterReverse = -1,
	}
}
