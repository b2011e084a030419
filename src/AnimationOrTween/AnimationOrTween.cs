using UnityEngine;

/// <summary>
/// All the enumerations related to the active animations are in the AnimationOrTween namespace.
/// </summary>

namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation will be playing.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Whether the animation will be enabled or disabled at the start of the animation.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Whether the game object will be disabled after the animation has finished based on its play direction.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction, so the object is disabled when the play direction equals
		/// this value.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What kind of trigger will activate the animation.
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
	};
}
