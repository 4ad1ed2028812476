/// <summary>
/// Three drop table kinds: super worker, income boost and a generic one.
/// </summary>
public enum DropTableType
{
    SuperWorker,
    IncomeBoost,
    Generic
}
