/// <summary>
/// Lists three achievement categories: building stadiums, upgrading stadiums and building cities.
/// </summary>
public enum AchievementCategoryId
{
    BuildStadium,
    UpgradeStadium, 
    BuildCity
}
