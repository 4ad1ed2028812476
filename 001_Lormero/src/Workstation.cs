/// <summary>
/// Click callback taking a WorkstationId, where Invalid is 0 and Entrance through Workstation5 are
/// 1 to 6.
/// </summary>
public delegate void UnlockableEntityClickHandler(WorkstationId id);

public enum WorkstationId
{
    Invalid = 0,
	Entrance,
	Workstation1,
	Workstation2,
	Workstation3,
	Workstation4,
	Workstation5
}
