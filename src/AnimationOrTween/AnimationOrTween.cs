namespace AnimationOrTween
{
	/// <summary>
	/// Reverse is -1, Toggle 0 and Forward 1, so the sign of a value gives the direction.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward,
	}
	
	/// <summary>
	/// DisableAfterReverse is -1, DoNotDisable 0 and DisableAfterForward 1, matching the signs in
	/// Direction.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		/// <summary>
		/// Do whatever change was happening until it's finished.
		/// </summary>
		DoNotDisable,
		DisableAfterForward,
	}
	
	/// <summary>
	/// The explicit values 0 and 1 keep stored settings stable if members are reordered.
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// Existing state will not be preserved if the target is currently hidden.
		/// </summary>
		
		DoNothing = 0,
		/// <summary>
		/// The object will be activated before animating -- use with enable = true.
		/// </summary>
		
		EnableThenPlay = 1,
	}
	
	/// <summary>
	/// This enum determines the moment when the onClick/OnHover/OnPress properties that are set here will actually activate.
	/// </summary>
	
	public enum Trigger
	{
		/// <summary>
		/// OnClick.
		/// </summary>
		
		OnClick = 0,
		/// <summary>
		/// OnHover(isOver == true)
		/// </summary>
		
		OnHover = 1,
		/// <summary>
		/// OnPress(isPressed == true)
		/// </summary>
		
		OnPress = 2,
		/// <summary>
		/// OnHover(isOver == true)
		/// </summary>
		
		OnHoverTrue = 3,
		/// <summary>
		/// OnHover(isOver == false)
		/// </summary>
		
		OnHoverFalse = 4,
		/// <summary>
		/// OnPress(isPressed == true)
		/// </summary>
		
		OnPressTrue = 5,
		/// <summary>
		/// OnPress(isPressed == false)
		/// </summary>
		
		OnPressFalse = 6,
		/// <summary>
		/// OnActivate(isActive == true)
		/// </summary>
		
		OnActivate = 7,
		/// <summary>
		/// OnActivate(isActive == true)
		/// </summary>
		
		OnActivateTrue = 8,
		/// <summary>
		/// OnActivate(isActive == false)
		/// </summary>
		
		OnActivateFalse = 9,
		/// <summary>
		/// Double-click event.
		/// </summary>
		
		OnDoubleClick = 10,
		/// <summary>
		/// OnSelect(true)
		/// </summary>
		
		OnSelect = 11,
		/// <summary>
		/// OnSelect(true)
		/// </summary>
		
		OnSelectTrue = 12,
		/// <summary>
		/// OnSelect(false)
		/// </summary>
		
		OnSelectFalse = 13,
	}
}
