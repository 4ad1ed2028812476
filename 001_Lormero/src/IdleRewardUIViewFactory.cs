/*
 * Loads the idle reward popup prefab from Resources and instantiates it under a container, either
 * at once via Create or through a LazyWrapper whose delegate calls Create.
 */
using UnityEngine;

public class IdleRewardUIViewFactory
{
	const string PATH = "IdleRewardPopupUIView";

	public static ILazy<IdleRewardUIView> CreateLazy(Transform container)
	{
		return new LazyWrapper<IdleRewardUIView>(
			() =>
			{
				return Create(container);
			});
	}

	public static IdleRewardUIView Create(Transform container)
	{
		return Object.Instantiate(Resources.Load<IdleRewardUIView>(PATH), container);
	}
}
