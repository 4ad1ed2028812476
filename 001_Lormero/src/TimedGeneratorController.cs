/*
 * Bridges a timed generator model to its world view and a lazily created reward UI. A click
 * collects the reward only while one is available. Availability turns the notification on.
 * Collection plays a sound and particles, turns the notification off and shows the reward UI,
 * which hides again after two seconds. The model's OnDisposed triggers Dispose, which unhooks and
 * disposes the view and any created UI.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class TimedGeneratorController : IDisposable
{
    /// <summary>
    /// One WaitForSeconds instance reused for every collection.
    /// </summary>
    private readonly WaitForSeconds disableTime = new WaitForSeconds(2);
    private readonly TimedGeneratorModel model;
    private readonly TimedGeneratorView view;
    private readonly Lazy<TimedGeneratorUIView> ui;
    private readonly ISoundEffectsModel audioModel;

    public TimedGeneratorController(TimedGeneratorModel model, TimedGeneratorView view, Lazy<TimedGeneratorUIView> ui, ISoundEffectsModel audioModel)
    {
        this.ui = ui;
        this.model = model;
        this.view = view;
        this.audioModel = audioModel;
        
        model.OnRewardAvailable += OnRewardAvailable;
        model.OnRewardCollected += OnRewardCollected;
        model.OnDisposed += Dispose;
        view.Clickable.OnClick += HandleClick;
        // The icon texture is chosen by the map of the generator's currency.
        view.SetCurrencyTexture(ResourcesDatabase<CurrencyDatabase>.Instance.GetByMap(model.CurrencyInfo.MapId).HighQualityIcon.texture);

        // Shows the notification for a reward that was already available before construction.
        if(model.IsRewardAvailable) OnRewardAvailable();
    }

    private void HandleClick()
    {
        if (model.IsRewardAvailable)
        {
            model.CollectReward();
        }
    }

    private void OnRewardAvailable()
    {
        view.Notification.SetActive(true);
    }

    private void OnRewardCollected(AbsoluteCurrency reward)
    {
        audioModel.PlayEarnSoftCurrency(view.AudioSource);

        view.PlayParticles();
        view.Notification.SetActive(false);

        // The first collection creates the reward UI through the Lazy.
        ui.Value.OnRewarded(reward);

        ui.Value.SetActive(true);

        // Each collection schedules its own hide after the shared two-second wait.
        ui.Value.DelayCall(disableTime, () =>
        {
            ui.Value.SetActive(false);
        });
    }

    public void Dispose()
    {
        model.OnRewardAvailable -= OnRewardAvailable;
        model.OnRewardCollected -= OnRewardCollected;
        model.OnDisposed -= Dispose;
        
        if (view != null)
        {
            view.Clickable.OnClick -= HandleClick;
            view.Dispose();
        }

        // Avoids creating the UI only to dispose it.
        if (ui.IsValueCreated)
        {
            ui.Value.Dispose();
        }
    }
}
