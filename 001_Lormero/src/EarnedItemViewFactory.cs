/*
 * Each method returns a Lazy that loads the named EarnedItemView prefab from Resources and
 * instantiates it under container only when Value is first read.
 */
using System;
using Object = UnityEngine.Object;
using Resources = UnityEngine.Resources;
using Transform = UnityEngine.Transform;

public static class EarnedItemViewFactory
{
	public static Lazy<IEarnedItemView> CreateCalendarViewLazy(Transform container)
		=> new Lazy<IEarnedItemView>(() => Object.Instantiate(Resources.Load<EarnedItemView>("CalendarEarnedItemView"), container));

	public static Lazy<IEarnedItemView> CreateDefaultViewLazy(Transform container)
		=> new Lazy<IEarnedItemView>(() => Object.Instantiate(Resources.Load<EarnedItemView>("EarnedItemView"), container));
}
