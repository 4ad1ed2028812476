/// <summary>
/// The social user's stats outside iOS, where the Game Center module that defines them is absent.
/// </summary>
public readonly struct SocialUserStats
{
}
