/// <summary>
/// UI points take 0 to 6, centered points 12 to 18 (each UI value plus 12), and City is 1000.
/// </summary>
public enum InterestPoint
{
	ManagementCenterUI,
	EntranceUI,
	Workstation1UI,
	Workstation2UI,
	Workstation3UI,
	Workstation4UI,
	Workstation5UI,

	ManagementCenterCentered = 12,
	EntranceCentered,
	Workstation1Centered,
	Workstation2Centered,
	Workstation3Centered,
	Workstation4Centered,
	Workstation5Centered,

	// City
	City = 1000
}
