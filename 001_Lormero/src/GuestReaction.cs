/// <summary>
/// Kinds of reaction a guest can show, including queue and capacity reactions.
/// </summary>
public enum GuestReaction
{
    Queue,
    Capacity,
    Happy,
    Entrance,
    Neutral,
}
