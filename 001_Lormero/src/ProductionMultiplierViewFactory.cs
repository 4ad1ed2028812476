/*
 * Builds the production multiplier popup and timer from the Resources prefabs named by the
 * constants, under the given container, either directly or through a LazyWrapper whose delegate
 * calls the direct method.
 */
using UnityEngine;

public class ProductionMultiplierViewFactory
{
	private const string POPUP_PATH = "ProductionMultiplierUIView";
	private const string TIMER_PATH = "ProductionMultiplierTimerUIView";

	public static ILazy<ProductionMultiplierUIView> CreatePopupLazy(Transform container)
	{
		return new LazyWrapper<ProductionMultiplierUIView>(() => { return CreatePopup(container); });
	}

	public static ProductionMultiplierUIView CreatePopup(Transform container)
	{
		return Object.Instantiate(Resources.Load<ProductionMultiplierUIView>(POPUP_PATH), container);
	}

	public static ILazy<ProductionMultiplierTimerUIView> CreateTimerLazy(Transform container)
	{
		return new LazyWrapper<ProductionMultiplierTimerUIView>(() => { return CreateTimer(container); });
	}

	public static ProductionMultiplierTimerUIView CreateTimer(Transform container)
	{
		return Object.Instantiate(Resources.Load<ProductionMultiplierTimerUIView>(TIMER_PATH), container);
	}
}
