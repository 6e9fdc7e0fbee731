namespace AnimationOrTween {
	/// <summary>
	/// Conditions when using the Disable If property.
	/// </summary>

	public enum DisableCondition {
		/// <summary>
		/// Sign follows Direction: negative after reverse, positive after forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
