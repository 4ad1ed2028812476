/*
 * Looks up ad placement models by source and exposes the idle reward UI controller.
 */
using Lormero.Ads.Core;

public interface IAdPlacementsManager
{
    IAdPlacementModel GetPlacementModel(AdSource source);
    IdleRewardUIController IdleRewardUIController { get; }
}
