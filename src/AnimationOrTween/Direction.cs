namespace AnimationOrTween {
	/// <summary>
	/// Direction to play the animation in.
	/// </summary>

	public enum Direction {
		/// <summary>
		/// Values are signed so the sign gives the play direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
