/*
 * Persisted idle state: whether the pending reward was claimed, and when the player was last
 * active.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

[JsonObject(MemberSerialization.OptIn)]
public class IdleRewardData
{
	public IdleRewardData()
	{
		LastActiveTime = DateTime.UtcNow;

	}
	[JsonProperty]
	public bool IdleRewardClaimed { get; set; }
	[JsonProperty]
	public DateTime LastActiveTime { get; set; }
}
