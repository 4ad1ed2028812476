/// <summary>
/// States a guest can be in: moving, idle or cheering.
/// </summary>
public enum GuestState
{
    Moving,
    Idle,
    Cheering,
}
