/// <summary>
/// Declares a read-write Locked flag for implementers that can be locked and unlocked.
/// </summary>
public interface ILockable {
    bool Locked { get; set; }
}
