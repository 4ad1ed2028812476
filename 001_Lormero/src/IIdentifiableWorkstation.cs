/// <summary>
/// Workstation identified by a workstation id.
/// </summary>
public interface IIdentifiableWorkstation
{
    WorkstationId Id { get; }
}
