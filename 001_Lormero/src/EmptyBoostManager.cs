/// <summary>
/// Implements the timed-boost provider as a no-op that holds no boosts: activations report success
/// without storing anything, handlers added to either boost event are dropped so they never fire,
/// and lookups return neutral values. One shared instance is created lazily through Instance.
/// </summary>
public class EmptyBoostManager : ITimedBoostProvider
{
    private static EmptyBoostManager instance;
    public static EmptyBoostManager Instance
    {
        get
        {
            // The ?? assignment creates the object only on the first read; later reads return that
            // same object.
            return instance ?? (instance = new EmptyBoostManager());
        }
    }
    /// <summary>
    /// Each read allocates a new empty array.
    /// </summary>
    System.Collections.Generic.IReadOnlyList<TimedBoostActivation> ITimedBoostProvider.ActiveBoosts => new TimedBoostActivation[0];

    event System.Action<TimedBoostActivation> ITimedBoostProvider.OnBoostActivated
    {
        add
        {
        }

        remove
        {
        }
    }

    event System.Action<TimedBoostActivation> ITimedBoostProvider.OnBoostExpired
    {
        add
        {
        }

        remove
        {
        }
    }

    bool ITimedBoostProvider.ActivateGlobalPermanentBoost(string id, float multiplier)
    {
        return true;
    }

    bool ITimedBoostProvider.ActivateGlobalBoost(string id, float multiplier, float duration)
    {
        return true;
    }

    bool ITimedBoostProvider.ActivateLocalBoost(string id, float multiplier, float duration, MapId mapId)
    {
        return true;
    }

    void ITimedBoostProvider.ClearAllBoosts()
    {

    }

    void ITimedBoostProvider.ClearBoost(string id)
    {

    }

    TimedBoostActivation ITimedBoostProvider.GetBoost(string id)
    {
        // Returns null for every id, since no boost is ever stored.
        return null;
    }

    System.TimeSpan ITimedBoostProvider.GetMinimumDurationLeft(MapId mapId)
    {
        return System.TimeSpan.Zero;
    }

    float ITimedBoostProvider.GetTotalMultiplier(MapId id)
    {
        // A multiplier of 1 leaves any value it scales unchanged, e.g. 50 × 1 = 50.
        return 1f;
    }

    void ITimedBoostProvider.IncreaseBoostDuration(string id, double increaseSeconds)
    {
        
    }

    bool ITimedBoostProvider.IsAnyBoostActive(MapId id)
    {
        return true;
    }
}
