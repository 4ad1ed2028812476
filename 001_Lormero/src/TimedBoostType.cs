/// <summary>
/// Three boost kinds: Global 0, Local 1, Workstation 2; the default is Global.
/// </summary>
public enum TimedBoostType
{
    Global,
    Local,
    Workstation
}
