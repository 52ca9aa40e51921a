namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the target object is disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing. The target object will remain disabled.
		/// </summary>

		DoNothing,

		/// <summary>
		/// The target object will be enabled prior to playing the animation.
		/// </summary>

		EnableThenPlay,

		/// <summary>
		/// The target object will play the animation even if it's disabled.
		/// </summary>

		IgnoreDisabledState,
	}
}
