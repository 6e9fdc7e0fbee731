namespace AnimationOrTween {
	/// <summary>
	/// What triggers will initiate the animation.
	/// </summary>

	public enum Trigger {
		/// <summary>
		/// Values are implicit from 0, so inserting a member shifts all later ones.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
