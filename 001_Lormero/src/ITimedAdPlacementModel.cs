/// <summary>
/// Ad placement offered on a timed cycle of cooldowns.
/// </summary>
public interface ITimedAdPlacementModel : IAdPlacementModel
{
}
