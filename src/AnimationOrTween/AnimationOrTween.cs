namespace AnimationOrTween
{
	/// <summary>
	/// Direction the UI elements tween in.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Conditionals used on buttons that activate tweeners.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Disable condition used lets you specify how the button will disable itself when it activates tweeners.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1, 0, +1 pattern as Direction for reverse, none and forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
