/// <summary>
/// Declares one read-write Interactable flag that implementers expose and toggle.
/// </summary>
public interface IInteractable {
    bool Interactable { get; set; }
}
