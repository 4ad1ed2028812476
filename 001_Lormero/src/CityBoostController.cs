/*
 * Runs the city boost ad placement on top of the shared ad placement base, which wires the badge,
 * the popup and the model listeners. This class adds the popup's numbers and reacts when the model
 * grants the reward. A grant starts two coroutines: a countdown on the timer view that refreshes
 * once a second and hides the view when the model reports the boost inactive, and a routine on the
 * map view that sends the guest buses. The lazy timer view is first touched in StartTimer.
 * Disposing the model stops both routines and disposes the timer view only if it was ever created.
 */
using System.Collections;
using Lormero.Formatters;
using UnityEngine;

/// <summary>
/// Ad placement for the city boost: faster rounds for a while, and buses bringing extra guests.
/// </summary>
public class CityBoostController : BaseAdPlacementsController
{
    private readonly CityBoostModel model;
    private readonly ILazy<CityBoostPopupUIView> popupView;
    private readonly ILazy<CityBoostTimerUIView> timerView;
    private readonly GuestGeneratorModel guestGenerator;
    private readonly Range<Vector3> disembarkRange;

    /// <summary>
    /// Created without a runner; StartTimer gives it the timer view on first use, so the lazy view
    /// is not created by the constructor.
    /// </summary>
    private readonly UniqueCoroutine timerRoutine = new UniqueCoroutine();
    /// <summary>
    /// Runs on the map view given to the constructor, apart from the timer view.
    /// </summary>
    private readonly UniqueCoroutine transportRoutine;

    public CityBoostController(ILazy<AdPlacementBadgeUIView> badgeView, ILazy<CityBoostPopupUIView> popupView, ILazy<CityBoostTimerUIView> timerView,
        CityBoostModel model, ISoundEffectsModel audioModel, GuestGeneratorModel guestGenerator, Range<Vector3> disembarkRange, MapView mapView)
        : base(badgeView, popupView, model, audioModel)
    {
        this.model = model;
        this.popupView = popupView;
        this.timerView = timerView;
        this.guestGenerator = guestGenerator;
        this.disembarkRange = disembarkRange;

        transportRoutine = new UniqueCoroutine(mapView);

        // A boost still running from before, e.g. after a map change, gets its timer back.
        if (model.IsActive)
        {
            StartTimer();
        }
    }

    protected override void SetupPopup()
    {
        base.SetupPopup();
        popupView.Value.Setup(model.Duration, model.SpeedMultiplier, model.GuestMultiplier);
    }

    protected override void AddModelListeners()
    {
        base.AddModelListeners();
        model.OnRewardGranted += HandleRewardGranted;
    }

    protected override void RemoveModelListeners()
    {
        base.RemoveModelListeners();
        model.OnRewardGranted -= HandleRewardGranted;
    }

    private void HandleRewardGranted()
    {
        StartTimer();
        transportRoutine.Start(TransportRoutine());
    }

    private void StartTimer()
    {
        // The runner is set only once, the first time a timer is needed; later calls reuse it.
        if (!timerRoutine.IsMonoBehaviourSet)
        {
            timerRoutine.Setup(timerView.Value);
        }

        timerView.Value.ShowTimer();
        // A second grant while a boost is running comes here again; it shows the view and starts
        // the countdown again.
        timerRoutine.Start(TimerRoutine());
    }

    private IEnumerator TimerRoutine()
    {
        // The condition is checked before each refresh, so the text updates about once a second
        // until the model turns inactive, and then the view is hidden once.
        while (model.IsActive)
        {
            timerView.Value.SetTimerText(TimeFormatter.Format(model.DurationLeft));
            yield return Yielder.WaitOneSecond;
        }

        timerView.Value.HideTimer();
    }

    /// <summary>
    /// Sends TransportCount buses, one every GuestTransportInterval seconds, each with
    /// GuestsPerTransport guests.
    /// </summary>
    private IEnumerator TransportRoutine()
    {
        // One WaitForSeconds is reused for every bus. Each bus is created before its wait, so the
        // first one comes at once. With TransportCount 3 and an interval of 10, buses come at 0,
        // 10 and 20 seconds and the routine ends at 30. A count of 0 sends none.
        var interval = new WaitForSeconds(model.GuestTransportInterval);
        for (int i = 0; i < model.TransportCount; i++)
        {
            GuestsTransportFactory.Instance.Create(model.GuestsPerTransport, guestGenerator, disembarkRange, audioModel);
            yield return interval;
        }
    }

    protected override void OnModelDisposed()
    {
        base.OnModelDisposed();
        timerRoutine.Stop();
        transportRoutine.Stop();

        // The check keeps disposal from creating the lazy view only to dispose it.
        if (timerView.IsValueCreated)
        {
            timerView.Value.Dispose();
        }
    }
}
