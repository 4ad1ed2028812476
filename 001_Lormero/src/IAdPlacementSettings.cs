/// <summary>
/// Cyclic offer settings extended with an integer FreeAmount for ad placements.
/// </summary>
public interface IAdPlacementSettings: ICyclicOfferSettings
{
    int FreeAmount { get; }
}
