/// <summary>
/// Constant scene names: SplashScreen, Loading and Main, each equal to its field name.
/// </summary>
public static class SceneNames
{
	public const string SplashScreen = "SplashScreen";
	public const string Loading = "Loading";
	public const string Main = "Main";
}
