/*
 * Shows reaction bubbles over guests. Each reaction from the model spawns a view, and a coroutine
 * moves it with the guest until its animation completes or the guest is inside an attraction; the
 * view is then despawned. At most five bubbles are active at once, and extra reactions are
 * dropped. Clicking a bubble schedules the tutorial companion to say a random line for that
 * reaction. When the model is disposed, coroutines are stopped and remaining views despawned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuestReactionControllerUI
{
    private readonly MapGuestReactionModel model;
    private readonly IGuestReactionViewFactory factory;
    private readonly ICoroutineRunner runner;
    private readonly TutorialCompanionManager companionManager = null;
    private readonly IManagementCenterModel managementCenter = null;

    /// <summary>
    /// Keys come from the counter below, so each active reaction keeps a distinct id even after
    /// earlier ones are removed.
    /// </summary>
    private readonly Dictionary<int, ActiveReaction> activeReactions = new Dictionary<int, ActiveReaction>();
    private int reactions = 0;

    public GuestReactionControllerUI(IGuestReactionViewFactory factory, MapGuestReactionModel model, ICoroutineRunner runner,
        TutorialCompanionManager companionManager, IManagementCenterModel managementCenter)
    {
        this.model = model;
        this.factory = factory;
        this.runner = runner;
        this.companionManager = companionManager;
        this.managementCenter = managementCenter;

        model.OnGuestReaction += OnGuestReaction;
        model.OnDisposed += OnModelDisposed;
    }

    private void OnGuestReaction(IGuestModel guest, GuestReaction reaction)
    {
        // Cap of five active bubbles; a reaction arriving at the cap is ignored, not queued.
        if (activeReactions.Count == 5)
        {
            return;
        }
        var view = factory.Create();
        view.Show(reaction);
        view.OnClick += OnViewClick;

        // Post-increment: the first reaction gets id 0, the next 1, and so on.
        var id = reactions++;
        var coroutine = runner.StartCoroutine(FollowGuest(id, view, guest));
        activeReactions.Add(id, new ActiveReaction(view, coroutine));
    }

    private IEnumerator FollowGuest(int id, GuestReactionView view, IGuestModel guest)
    {
        // The bubble follows the guest by copying its position once per frame, as yield return
        // null waits a frame.
        while (!view.AnimationComplete && !guest.InsideAttraction)
        {
            view.transform.position = guest.Position;
            yield return null;
        }

        // After the loop the view is unhooked, despawned and removed, freeing a slot under the
        // five-bubble cap.
        activeReactions[id].View.OnClick -= OnViewClick;
        activeReactions[id].View.Despawn();
        activeReactions.Remove(id);
    }

    private void OnViewClick(GuestReactionView view)
    {
        string speech; 
        if (view.ActiveReaction == GuestReaction.Neutral)
        {
            // Neutral lines depend on progress: Skip drops the first (attractions built minus one)
            // entries, so with 3 built it skips 2, and Random picks from the rest.
            speech = ReactionSpeechDatabase.Instance
            .GetNeutralSpeeches(managementCenter.CurrentMap)
            .Speeches
            .Skip(managementCenter.GetAttractionsBuilt(managementCenter.CurrentMap) - 1)
            .Random();
        }
        else
        {
            speech = ReactionSpeechDatabase.Instance
            .Get(view.ActiveReaction)
            .Speeches
            .Random();
        }
        // The speech is fixed at click time; the last argument is true for every reaction other
        // than Neutral and Happy.
        companionManager.ScheduleExecution(this, x => 
                x.ShowCustomSmall(CompanionAnchor.MidRight,
                speech, 
                view.ActiveReaction != GuestReaction.Neutral && view.ActiveReaction != GuestReaction.Happy
        ));
    }

    private void OnModelDisposed()
    {
        model.OnGuestReaction -= OnGuestReaction;
        model.OnDisposed -= OnModelDisposed;

        // Each coroutine is stopped before its view is despawned, so no coroutine later touches a
        // cleared entry.
        foreach (var item in activeReactions.Values)
        {
            // Null check needed, since attraction collections could be destroyed before the coroutine ends.
            if (item.Coroutine != null)
            {
                runner.StopCoroutine(item.Coroutine);
            }

            if (item.View != null)
            {
                item.View.OnClick -= OnViewClick;
                item.View.Despawn();
            }
        }

        activeReactions.Clear();
    }

    private readonly struct ActiveReaction
    {
        public readonly GuestReactionView View;
        public readonly Coroutine Coroutine;

        public ActiveReaction(GuestReactionView view, Coroutine coroutine)
        {
            View = view;
            Coroutine = coroutine;
        }
    }
}
