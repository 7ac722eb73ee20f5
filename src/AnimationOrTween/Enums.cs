using UnityEngine;

namespace AnimationOrTween
{
/// <summary>
/// Event types.
/// </summary>

public enum Trigger
{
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

/// <summary>
/// Reverse and Forward are -1 and 1 so the value can act as a sign.
/// </summary>
public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

/// <summary>
/// Condition used to disable objects.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Values mirror Direction, so a condition compares directly against the direction just played.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

/// <summary>
/// Condition used to enable objects.
/// </summary>

public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay = 1,
}
}
