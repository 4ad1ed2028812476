/// <summary>
/// Social platform choices numbered 0 (None) to 5 (Custom); the default is None.
/// </summary>
public enum SocialPlatform
{
	None,
	GameCenter,
	GameCenterObsolete,
	PlayGames,
	Facebook,
	Custom
}
