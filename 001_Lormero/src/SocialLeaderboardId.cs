/// <summary>
/// Single leaderboard id, WorkstationLevels = 1; the default 0 names no leaderboard.
/// </summary>
public enum SocialLeaderboardId
{
    WorkstationLevels = 1,
}
