/*
 * Holds the guests of one attraction from queue to exit. Enqueued guests raise OnGuestReceived,
 * and OnGuestDestinationReached on arrival. ConsumeGuests moves the ready guests at the front of
 * the queue into the guests list and seats them one after another in a coroutine. ReleaseGuests
 * unseats them and sends them, staggered, along the exit line. The guests list is shared between
 * both coroutines, so a round is expected to be consumed before it is released.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttractionGuestManager : IAttractionGuestManager, IDisposable
{
    private readonly List<IGuestModel> guests;
    private readonly List<IGuestModel> guestsAnimationBuffer;
    private readonly Queue<IGuestModel> guestsToBeReleased;

    private readonly UniqueCoroutine releaseGuestCoroutine;
    private readonly UniqueCoroutine consumeGuestCoroutine;

    private readonly WaitForSeconds waitForReleaseTime;
    private readonly WaitForSeconds waitForConsumeTime;

    private readonly IMapAttractionModel attractionModel;
    private readonly IGrandstandModel grandstand;

    public event System.Action OnGuestReceived;

    public event System.Action OnGuestDestinationReached;

    public IQueueModel<IGuestModel> Queue { get; }
    public ExitLineModel ExitLine { get; }

    public AttractionGuestManager(IMapAttractionModel attractionModel, IQueueModel<IGuestModel> queue, ExitLineModel exitLine, IGrandstandModel grandstand, int initialCapacity, ICoroutineRunner coroutineRunner)
    {
        // initialCapacity only presizes the three collections; they still grow past it.
        guests = new(initialCapacity);
        guestsAnimationBuffer = new(initialCapacity);
        guestsToBeReleased = new(initialCapacity);
        this.attractionModel = attractionModel;
        Queue = queue;
        ExitLine = exitLine;
        this.grandstand = grandstand;

        releaseGuestCoroutine = new(coroutineRunner);
        consumeGuestCoroutine = new(coroutineRunner);

        // Guests leave 0.45 s apart but are seated only 0.02 s apart.
        waitForReleaseTime = new WaitForSeconds(.45f);
        waitForConsumeTime = new WaitForSeconds(.02f);
    }

    public bool EnqueueGuest(IGuestModel guest)
    {
        // The queue applies its own capacity check; a refused guest gets no events and no
        // subscription.
        if (Queue.Enqueue(guest, false) == false)
        {
            return false;
        }

        OnGuestReceived?.Invoke();

        // A guest that is already at its spot reports arrival at once; otherwise arrival is
        // reported when its own event fires.
        if (guest.HasReachedDestination)
        {
            OnGuestReachedQueueDestination(guest);
        }
        else
        {
            guest.OnQueueDestinationReached += OnGuestReachedQueueDestination;
        }

        return true;
    }

    public void ConsumeGuests(int attractionCapacity)
    {
        consumeGuestCoroutine.Start(ConsumeGuestsDelayed(attractionCapacity));
    }

    private IEnumerator ConsumeGuestsDelayed(int attractionCapacity)
    {
        // Only guests that have reached their spot are taken, capped by the ride size: 5 ready
        // with capacity 3 takes 3, and 2 ready with capacity 3 takes 2.
        var guestCount = Mathf.Min(Queue.EntitiesReady, attractionCapacity);
        // Repositioning is postponed so that the guests left behind are told the round started
        // before they move up.
        guests.AddRange(Queue.DequeueEntities(guestCount, repositionRemainingEntities: false));

        foreach (var guest in guests)
        {
            grandstand.Reserve(guest);
        }

        // Iterates the queue after dequeueing, so only the guests still waiting are notified.
        foreach (var guest in Queue)
        {
            guest.OnAttractionRoundStart(attractionModel);
        }

        Queue.RepositionRemainingEntitiesInQueue();

        guestsAnimationBuffer.Clear();

        // The buffer holds the riders in reverse dequeue order, so the last guest taken is seated
        // first.
        for (var i = guests.Count - 1; i >= 0; i--)
        {
            guestsAnimationBuffer.Add(guests[i]);
        }

        foreach (var guest in guestsAnimationBuffer)
        {
            grandstand.Reposition(guest);
            guest.OnEnterAttraction();
            // Seats one guest per wait, spreading the boarding animation over the frames.
            yield return waitForConsumeTime;
        }
    }

    public void ReleaseGuests()
    {
        // Seats are freed and every reserved guest is unseated before anyone walks off.
        grandstand.Clear();
        releaseGuestCoroutine.Start(ReleaseGuestsDelayed());
    }

    private IEnumerator ReleaseGuestsDelayed()
    {
        // Riders are moved into their own queue so the guests list is empty and ready for the next
        // round while this coroutine is still releasing.
        foreach (var guest in guests)
        {
            guestsToBeReleased.Enqueue(guest);
        }
        guests.Clear();

        while (guestsToBeReleased.Count > 0)
        {
            var guest = guestsToBeReleased.Dequeue();
            // Drops the arrival handler that EnqueueGuest attached, so a leaving guest no longer
            // raises OnGuestDestinationReached.
            guest.OnQueueDestinationReached -= OnGuestReachedQueueDestination;
            guest.LeaveAttraction(ExitLine.GetPathToTail());
            yield return waitForReleaseTime;
        }
    }

    private void OnGuestReachedQueueDestination(IQueueableEntity entity)
    {
        OnGuestDestinationReached?.Invoke();
    }

    public void Dispose()
    {
        // Only the release coroutine is stopped here; pending riders are simply forgotten.
        releaseGuestCoroutine.Stop();

        guests.Clear();
        guestsToBeReleased.Clear();
    }
}
