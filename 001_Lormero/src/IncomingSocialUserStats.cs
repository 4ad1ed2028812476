#if UNITY_IOS
using Applications.Unity.Modules.GameCenter;
#endif

public readonly struct IncomingSocialUserStats
{
    public readonly ISocialProfile Profile;
    public readonly SocialUserStats Stats;

    public IncomingSocialUserStats(ISocialProfile provider, SocialUserStats stats)
    {
        Profile = provider;
        Stats = stats;
    }
}
