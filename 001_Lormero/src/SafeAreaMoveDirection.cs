using UnityEngine;

public enum SafeAreaMoveDirection
{
	/// <summary>
	/// Top and Bottom choose a direction from the area's position; Upwards and Downwards force one.
	/// </summary>
	None,
	Upwards, //Will try moving areas up
	Downwards, //Will try moving areas down
	Top, //will move Upwards or Downwards, depending which ever is closest
	Bottom //will move Upwards or Downwards, depending which ever is closest
}
