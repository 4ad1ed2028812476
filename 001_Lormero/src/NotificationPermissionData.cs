/*
 * Persisted flags that record which of the three notification-permission prompts have already been
 * shown. The parameterless constructor leaves all three false.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class NotificationPermissionData
{
	[JsonProperty]
	public bool AskedTutorial { get; set; }

	[JsonProperty]
	public bool AskedFirstStadiumReady { get; set; }

	[JsonProperty]
	public bool AskedRacingStadiumReady { get; set; }

	public NotificationPermissionData() { }
	
	/// <summary>
	/// When loading, Newtonsoft matches these parameters to the properties by name.
	/// </summary>
	[JsonConstructor]
	public NotificationPermissionData(bool askedTutorial, bool askedFirstStadiumReady, bool askedRacingStadiumReady)
	{
		AskedTutorial = askedTutorial;
		AskedFirstStadiumReady = askedFirstStadiumReady;
		AskedRacingStadiumReady = askedRacingStadiumReady;
	}
}
