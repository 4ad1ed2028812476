using UnityEngine;

namespace DigitalRubyShared
{
	#region SwipeGestureRecognizer

	/// <summary>
	/// Swipe direction constraint
	/// </summary>
	public enum SwipeGestureRecognizerDirection
	{
		/// <summary>
		/// Must be swiping left
		/// </summary>
		Left,

		/// <summary>
		/// Must be swiping right
		/// </summary>
		Right,

		/// <summary>
		/// Must be swiping down
		/// </summary>
		Down,

		/// <summary>
		/// Must be swiping up
		/// </summary>
		Up,

		/// <summary>
		/// Must be swiping left, right, down or up, in other words no direction constraint
		/// </summary>
		Any
	}

	/// <summary>
	/// Determines how a swipe gesture ends
	/// </summary>
	public enum SwipeGestureRecognizerEndMode
	{
		/// <summary>
		/// Swipe ends immediately once the end threshold is reached
		/// </summary>
		EndImmediately,

		/// <summary>
		/// Swipe continuously fires while the threshold is reached, until touches end
		/// </summary>
		EndContinusously,

		/// <summary>
		/// Swipe does not end until touches stop
		/// </summary>
		EndWhenTouchEnds
	}

	#endregion SwipeGestureRecognizer
}
