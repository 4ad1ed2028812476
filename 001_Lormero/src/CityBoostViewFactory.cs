/*
 * Builds the city boost badge, popup and timer by loading each prefab from Resources by name and
 * instantiating it under the given container. Each Create method has a Lazy twin that hands the
 * same call to a LazyWrapper as a delegate, capturing the container, instead of instantiating at
 * once.
 */
using UnityEngine;

public static class CityBoostViewFactory
{
	/// <summary>
	/// Resource names of the three prefabs, loaded with Resources.Load.
	/// </summary>
	private const string BADGE_PATH = "CityBoostBadgeUIView";
	private const string POPUP_PATH = "CityBoostPopupUIView";
	private const string TIMER_PATH = "CityBoostTimerUIView";

	public static ILazy<AdPlacementBadgeUIView> CreateBadgeLazy(Transform container)
	{
		return new LazyWrapper<AdPlacementBadgeUIView>(() => { return CreateBadge(container); });
	}

	public static AdPlacementBadgeUIView CreateBadge(Transform container)
	{
		return Object.Instantiate(Resources.Load<AdPlacementBadgeUIView>(BADGE_PATH), container);
	}

	public static ILazy<CityBoostPopupUIView> CreatePopupLazy(Transform container)
	{
		return new LazyWrapper<CityBoostPopupUIView>(() => { return CreatePopup(container); });
	}

	public static CityBoostPopupUIView CreatePopup(Transform container)
	{
		return Object.Instantiate(Resources.Load<CityBoostPopupUIView>(POPUP_PATH), container);
	}

	public static ILazy<CityBoostTimerUIView> CreateTimerLazy(Transform container)
	{
		return new LazyWrapper<CityBoostTimerUIView>(() => { return CreateTimer(container); });
	}

	public static CityBoostTimerUIView CreateTimer(Transform container)
	{
		return Object.Instantiate(Resources.Load<CityBoostTimerUIView>(TIMER_PATH), container);
	}
}
