/// <summary>
/// Explicit values 3 and 4, so casts and stored numbers use those rather than 0 and 1.
/// </summary>
public enum EpicUpgradeId
{
    EntranceIncome = 3,
    StadiumsIncome = 4
}
