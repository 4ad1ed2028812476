/*
 * Builds the investor rewards badge and popup from the Resources prefabs named by the constants,
 * under the given container, either directly or through a LazyWrapper whose delegate calls the
 * direct method.
 */
using UnityEngine;

public static class InvestorRewardsViewFactory
{
	private const string BADGE_PATH = "InvestorRewardsBadgeUIView";
	private const string POPUP_PATH = "InvestorRewardsPopupUIView";

	public static ILazy<AdPlacementBadgeUIView> CreateBadgeLazy(Transform container)
	{
		return new LazyWrapper<AdPlacementBadgeUIView>(() => { return CreateBadge(container); });
	}

	public static AdPlacementBadgeUIView CreateBadge(Transform container)
	{
		return Object.Instantiate(Resources.Load<AdPlacementBadgeUIView>(BADGE_PATH), container);
	}

	public static ILazy<InvestorRewardsPopupUIView> CreatePopupLazy(Transform container)
	{
		return new LazyWrapper<InvestorRewardsPopupUIView>(() => { return CreatePopup(container); });
	}

	public static InvestorRewardsPopupUIView CreatePopup(Transform container)
	{
		return Object.Instantiate(Resources.Load<InvestorRewardsPopupUIView>(POPUP_PATH), container);
	}
}
