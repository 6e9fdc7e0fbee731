namespace AnimationOrTween {
	/// <summary>
	/// Conditions when changing the active state of the animation.
	/// </summary>

	public enum EnableCondition {
		/// <summary>
		/// Zero, the default, leaves the active state unchanged.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
