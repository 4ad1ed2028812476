/*
 * Badge base class that dismisses its offer after a set time. When the badge shows and the
 * settings give a positive duration, a coroutine run on the badge view waits that long. It then
 * calls DismissOffer on the model.
 */
using System.Collections;
using UnityEngine;

public abstract class TimedOfferBadgeUIController : BaseOfferBadgeUIController
{
    private readonly IProductOffer model;
    private readonly ILazy<BaseOfferBadge> view;
    private readonly IOfferBadgeSettings settings;
    private readonly UniqueCoroutine timerCoroutine = new UniqueCoroutine();

    protected TimedOfferBadgeUIController(
        IProductOffer model, 
        ILazy<BaseOfferBadge> view, 
        IOfferBadgeSettings settings) : base(model, view)
    {
        this.model = model;
        this.view = view;
        this.settings = settings;
    }

    protected override void OnBadgeViewInitialize()
    {
        base.OnBadgeViewInitialize();
        // The coroutine needs the view as its host, so it is set up only once the badge view
        // exists.
        timerCoroutine.Setup(view.Value);
    }

    protected override void OnBadgeShow()
    {
        base.OnBadgeShow();
        
        if (settings.DisplayDuration > 0)
        {
            timerCoroutine.Start(TimerRoutine(settings.DisplayDuration));
        }
    }

    private IEnumerator TimerRoutine(float seconds)
    {
        float targetTime = Time.time + seconds;
        // The check runs about once a second, so dismissal can lag the target: shown at Time.time
        // 100 with 2.5 seconds gives 102.5, and the check near 103 ends the loop.
        while (Time.time < targetTime)
        {
            yield return Yielder.WaitOneSecond;
        }
        
        model.DismissOffer();
    }
}
