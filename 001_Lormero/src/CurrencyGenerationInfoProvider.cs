/// <summary>
/// Generation info of the map being played.
/// </summary>
public class CurrencyGenerationInfoProvider : ICurrencyGenerationInfoProvider
{
    private static CurrencyGenerationInfoProvider _instance;

    public static ICurrencyGenerationInfoProvider Instance => _instance ?? (_instance = new CurrencyGenerationInfoProvider());

    public ICurrencyGenerationInfo CurrencyGenerationInfo => GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo;
}
