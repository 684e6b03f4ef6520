using UnityEngine;

namespace AnimationOrTween
{
/// <summary>
/// Direction in which a tween is played.
/// </summary>

public enum Direction
{
	/// <summary>
	/// Values act as signs: Forward is 1, Reverse is -1, and Toggle is 0, meaning flip.
	/// </summary>
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

/// <summary>
/// What to do when a tween gets disabled after forward or reverse completes.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Sign matches the Direction that must finish before disabling.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

/// <summary>
/// What to do if the tween is disabled?
/// </summary>

public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay = 1,
	IgnoreDisabledState = 2,
}

/// <summary>
/// Event delegate trigger conditions.
/// </summary>

public enum Trigger
{
	OnClick,				// Changes forward every time
	OnHover,				// Changes forward when hovered
	OnPress,				// Changes forward when pressed
	OnHoverTrue,			// Changes to forward when hover is true, reverse when false
	/// <summary>
	/// Mirror of OnHoverTrue: forward when hover is false.
	/// </summary>
	OnHoverFalse,
	OnPressTrue,			// Changes to forward when pressed is true, reverse when false
	OnPressFalse,	
	OnActivate,				// Toggles the play direction on each activation
	OnActivateTrue,			// Changes to forward when the value is true (for toggle buttons)
	/// <summary>
	/// Mirror of OnActivateTrue: forward when the value is false.
	/// </summary>
	OnActivateFalse,
	OnDoubleClick,
	OnSelect,
	OnSelectTrue,
	OnSelectFalse
}
}
