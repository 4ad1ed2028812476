/*
 * Creates and tracks guest models for one map, keeping regular guests and express guests in
 * separate sets. Regular spawns go through TrySpawnGuest, which refuses once the regular set
 * reaches MaxGuests, while express spawns skip that cap. Ongoing spawning is handed to a
 * ScoreBasedGuestGenerator built in the constructor with this generator as its target.
 * SpawnInitialGuestWave runs a one-off coroutine that fills entrance queues, then attraction
 * queues, then scatters guests across the map over later frames. A guest's OnDisposedSelf removes
 * it from its set, and Dispose relies on that to drain both sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuestGeneratorModel : IGuestGeneratorModel
{
    /// <summary>
    /// Caps how many random-location guests FillMap spawns between yields, so a large initial fill
    /// is spread over several frames.
    /// </summary>
    private const int MAX_GUESTS_PER_FRAME = 20;

    public event Action OnDisposed;
    public event Action<IGuestModel> OnGuestGenerated;
    /// <summary>
    /// Exposes only the regular set; express guests are not part of it.
    /// </summary>
    public IReadOnlyCollection<IGuestModel> Guests => guests;
    public float GuestRatePerMinute => guestGenerationStrategy.GuestRatePerMinute;

    private readonly MapGuestSettingsData mapGuestSettings;
    private readonly IGuestSpawnSettings guestSpawnSettings;
    private readonly MapEntities mapEntities;
    private readonly IGuestModelFactory guestFactory;
    private readonly IRandomProvider randomProvider;
    private readonly ScoreBasedGuestGenerator guestGenerationStrategy;
    private readonly HashSet<IGuestModel> guests = new HashSet<IGuestModel>();
    private readonly HashSet<IGuestModel> expressGuests = new HashSet<IGuestModel>();
    private readonly UniqueCoroutine guestSpawnRoutine;

    public GuestGeneratorModel(
        MapId mapId,
        MapScoreModel scoreModel,
        MapGuestSettingsData mapGuestSettings,
        IGuestSpawnSettings guestSpawnSettings,
        IMapModifiers modifiers,
        MapEntities mapEntities,
        IGuestModelFactory guestFactory,
        ICoroutineRunner coroutineRunner,
        ITimeProvider timeProvider,
        IRandomProvider randomProvider
    )
    {
        this.mapGuestSettings = mapGuestSettings;
        this.guestSpawnSettings = guestSpawnSettings;
        this.mapEntities = mapEntities;
        this.guestFactory = guestFactory;
        this.randomProvider = randomProvider;

        guestSpawnRoutine = new UniqueCoroutine(coroutineRunner);
        // The strategy receives this instance and drives continuous spawning;
        // StartGuestSpawningRoutine and StopGuestGeneration only forward to it.
        guestGenerationStrategy = new ScoreBasedGuestGenerator(
            this,
            coroutineRunner,
            timeProvider,
            mapGuestSettings,
            scoreModel,
            mapEntities,
            new LocalTimedBoostHandler(modifiers.GuestRateBoost, mapId)
        );
    }

    public void StartGuestSpawningRoutine()
    {
        guestGenerationStrategy.Start();
    }

    public void StopGuestGeneration()
    {
        guestGenerationStrategy.Stop();
    }

    public void SpawnInitialGuestWave()
    {
        guestSpawnRoutine.Start(SpawnInitialGuestWaveRoutine());
    }

    /// <summary>
    /// Express guests are always created and returned, whatever the number of regular guests.
    /// </summary>
    public IGuestModel SpawnExpressGuest(GuestInitializeState state, Vector3 position)
    {
        IGuestModel guest = guestFactory.Create(mapEntities);
        guest.Initialize(state, position);

        expressGuests.Add(guest);
        guest.OnDisposedSelf += RemoveExpressGuest;
        OnGuestGenerated?.Invoke(guest);

        return guest;
    }

    /// <summary>
    /// Returns false with a null guest when the regular set already holds MaxGuests; with MaxGuests
    /// 50 and 50 guests, nothing is created. Otherwise the guest is initialized before
    /// OnGuestGenerated fires, so listeners see it already placed.
    /// </summary>
    public bool TrySpawnGuest(GuestInitializeState state, Vector3 position, out IGuestModel guest)
    {
        if (guests.Count >= mapGuestSettings.MaxGuests)
        {
            guest = null;
            return false;
        }

        guest = guestFactory.Create(mapEntities);
        guest.Initialize(state, position);

        guests.Add(guest);
        // Removing on OnDisposedSelf keeps the set to live guests, which the drain loops in
        // Dispose depend on.
        guest.OnDisposedSelf += RemoveGuest;
        OnGuestGenerated?.Invoke(guest);
        return true;
    }

    private IEnumerator SpawnInitialGuestWaveRoutine()
    {
        // The query is lazy and is enumerated again in FillMap a frame later, so the map fill
        // counts attractions as built at that moment.
        IEnumerable<IMapAttractionModel> unlockedAttractions = mapEntities.Attractions.Where(x => x.IsEntityBuilt);

        FillEntrance(mapEntities.Entrance);

        foreach (IMapAttractionModel attraction in unlockedAttractions)
        {
            FillAttraction(attraction, guestSpawnSettings.AttractionCapacityPercentage);
        }

        // Waits one frame after the entrance and attraction fills before the map fill starts.
        yield return null;
        yield return FillMap(unlockedAttractions, guestSpawnSettings.MapCapacityPercentage);
    }

    private IEnumerator FillMap(IEnumerable<IMapAttractionModel> unlockedAttractions, float fillRatio)
    {
        // The summed capacity of built attractions times the ratio stays a float; capacities 30
        // and 20 with ratio 0.5 give 25 spawns, and a result of 12.4 gives 13, since i < 12.4
        // still holds for i = 12.
        float guestCount = unlockedAttractions.Sum(x => x.CurrentCapacity) * fillRatio;
        int i = 0;

        while (i < guestCount)
        {
            // Yields before spawning at i = 0, 20, 40 and so on, so the first spawn waits a frame
            // and each frame spawns at most 20. Spawns refused at the cap still advance i.
            if (i % MAX_GUESTS_PER_FRAME == 0)
            {
                yield return null;
            }

            TrySpawnGuest(GuestInitializeState.RandomLocation, Vector3.zero, out _);
            i++;
        }
    }

    private void FillEntrance(IMapEntranceModel entrance)
    {
        IEnumerable<IEntranceQueueModel> queues = entrance.Queues.Where(x => x.IsBuilt);

        foreach (IEntranceQueueModel queue in queues)
        {
            // A separate count is drawn for each built queue.
            int initialGuestCount = randomProvider.Range(guestSpawnSettings.MinGuestsPerEntranceQueue, guestSpawnSettings.MaxGuestsPerEntranceQueue + 1);

            for (int i = 0; i < initialGuestCount; i++)
            {
                // Filling of this queue stops at the first refused spawn, leaving its booked slots
                // matching the guests actually enqueued.
                if (!TrySpawnGuest(GuestInitializeState.QueueEntrance, queue.GetPositionInQueue(i), out IGuestModel guest))
                {
                    break;
                }

                // The slot is booked before Enqueue, and the guest was already placed at
                // GetPositionInQueue(i), matching its index in the queue.
                queue.BookSlot();
                queue.Enqueue(guest, true);
            }
        }
    }

    private void FillAttraction(IMapAttractionModel attraction, float fillRatio)
    {
        // Bounded by the smaller of capacity and queue size; capacity 10, queue size 6 and ratio
        // 0.5 give RoundToInt(3) = 3 guests.
        int capacity = Mathf.Min(attraction.CurrentCapacity, attraction.CurrentQueueSize);
        int fillCount = Mathf.RoundToInt(capacity * fillRatio);
        // Rounds stay off while the queue is filled and are turned back on only before the last
        // guest interacts, so no round starts on a partly filled queue; with fillCount 0 they are
        // left as they were.
        if (fillCount > 0)
        {
            attraction.RoundRunner.Enabled = false;
        }

        for (int i = 0; i < fillCount; i++)
        {
            if (i == fillCount - 1)
            {
                attraction.RoundRunner.Enabled = true;
            }

            // Each guest starts at the first queue slot and is handed to the interaction manager.
            // A refused spawn is skipped but the loop still runs to fillCount, so rounds are
            // re-enabled either way.
            if (TrySpawnGuest(GuestInitializeState.QueueAttraction, attraction.GuestInteractionManager.FirstQueueSlotPosition, out IGuestModel guest))
            {
                attraction.GuestInteractionManager.Interact(guest);
            }
        }
    }

    private void RemoveExpressGuest(IGuestModel guest)
    {
        expressGuests.Remove(guest);
    }

    private void RemoveGuest(IGuestModel guest)
    {
        guests.Remove(guest);
    }

    /// <summary>
    /// Both spawning sources stop first, so no new guest is added while the sets are drained.
    /// </summary>
    public void Dispose()
    {
        guestSpawnRoutine.Stop();
        guestGenerationStrategy.Dispose();

        // Each guest's Dispose raises OnDisposedSelf, which removes it from the set; the loop
        // takes First() anew each time instead of iterating a set that is shrinking.
        while (guests.Count > 0)
        {
            guests.First().Dispose();
        }

        while (expressGuests.Count > 0)
        {
            expressGuests.First().Dispose();
        }

        // Raised after both sets are empty, so a listener that walks Guests at this point finds
        // none.
        OnDisposed?.Invoke();
    }
}
