/*
 * Rate-limits clicks: while enabled, HandleClick accepts a click only once 1.5 seconds of
 * Time.time have passed since the last accepted one; when disabled, every click is accepted.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class ClickCooldownController
{
	/// <summary>
	/// Example: a click at 10.0 s is accepted, and the next one is accepted from 11.5 s on.
	/// </summary>
	private const float CLICK_COOLDOWN = 1.5f;
	public bool EnableClickCooldown { get; set; } = true;
	private float timeToNextClick;

	public bool HandleClick()
	{
		if (EnableClickCooldown)
		{
			if (Time.time < timeToNextClick)
			{
				return false;
			}

			timeToNextClick = Time.time + CLICK_COOLDOWN;
		}

		return true;
	}
}
