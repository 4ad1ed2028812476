/*
 * Spawns guests at a rate set by the map score and by timed boosts. A coroutine checks once per
 * frame whether the next guest is due. The rate is recomputed on construction and whenever the
 * score changes or a boost starts or expires, and the spawn interval comes from it. Start and Stop
 * drive the coroutine through a UniqueCoroutine, and Dispose removes the boost subscriptions and
 * stops spawning.
 */
using System;
using System.Collections;
using UnityEngine;

public class ScoreBasedGuestGenerator : IGuestGenerationStrategy, IDisposable
{
    private readonly IGuestGeneratorModel guestGenerator;
    private readonly UniqueCoroutine coroutineRunner;
    private readonly ITimeProvider timeProvider;
    private readonly MapEntities mapEntities;
    private readonly ILocalTimedBoostHandler guestRateModifier;
    private readonly ScoreBasedGuestRateCalculator guestRateCalculator;
    /// <summary>
    /// Time of the last successful spawn, read from the time provider; 0 before any spawn.
    /// </summary>
    private float lastGuestSpawnTime;
    /// <summary>
    /// Seconds between guests, kept in step with GuestRatePerMinute.
    /// </summary>
    private float secondsToNextGuest;
    
    public float GuestRatePerMinute { get; private set; }

    public ScoreBasedGuestGenerator(IGuestGeneratorModel guestGenerator,
        ICoroutineRunner coroutineRunner,
        ITimeProvider timeProvider,
        MapGuestSettingsData mapGuestSettings,
        IMapScoreModel mapScoreModel,
        MapEntities mapEntities,
        ILocalTimedBoostHandler guestRateModifier)
    {
        this.guestGenerator = guestGenerator;
        this.coroutineRunner = new UniqueCoroutine(coroutineRunner);
        this.guestRateCalculator = new ScoreBasedGuestRateCalculator(mapGuestSettings, mapScoreModel);
        this.timeProvider = timeProvider;
        this.mapEntities = mapEntities;
        this.guestRateModifier = guestRateModifier;
        mapScoreModel.OnScoreChanged += EvaluateGuestRate;
        guestRateModifier.OnBoostActivated += EvaluateGuestRate;
        guestRateModifier.OnBoostExpired += EvaluateGuestRate;
        // The rate is computed at once, so it is valid before Start or any event.
        EvaluateGuestRate();
    }

    public void Start()
    {
        coroutineRunner.Start(GuestSpawningRoutine());
    }

    public void Stop()
    {
        coroutineRunner.Stop();
    }

    private void EvaluateGuestRate(TimedBoostActivation boost)
    {
        EvaluateGuestRate();
    }

    private void EvaluateGuestRate()
    {
        // The base rate from the score is multiplied by the combined boost multiplier; for
        // example, 6 per minute with a 2x boost gives 12.
        GuestRatePerMinute = guestRateCalculator.EvaluateGuestRatePerMinute() * guestRateModifier.TotalMultiplier;
        // 12 guests per minute gives an interval of 60 / 12 = 5 seconds.
        secondsToNextGuest = 60f / GuestRatePerMinute;
    }

    private IEnumerator GuestSpawningRoutine()
    { 
        // Moves the last spawn back one interval, so the first guest is due at the old last spawn
        // time. On a first Start that is 0, so a guest spawns at once; after a restart it is the
        // previous spawn time, already past.
        lastGuestSpawnTime -= secondsToNextGuest;
        
        while (true)
        {
            // Recomputed every frame, so a rate change applies to the next guest without a
            // restart.
            var spawnTime = lastGuestSpawnTime + secondsToNextGuest;

            if (timeProvider.Time >= spawnTime)
            {
                var position = mapEntities.GuestSpawnPositions.Random();
                
                // A failed spawn leaves the last spawn time unchanged, so the attempt repeats next
                // frame at a new random position.
                if (guestGenerator.TrySpawnGuest(GuestInitializeState.Entrance, position, out _))
                {
                    lastGuestSpawnTime = timeProvider.Time;
                }
            }
            
            // Waits one frame between checks.
            yield return null;
        }
    }

    public void Dispose()
    {
        guestRateModifier.OnBoostActivated -= EvaluateGuestRate;
        guestRateModifier.OnBoostExpired -= EvaluateGuestRate;
        // Stops spawning after the subscriptions are removed.
        coroutineRunner.Stop(); 
    }
}
