/// <summary>
/// Event handler to be called when a entrance interacts with a guest.
/// </summary>
public delegate void EntityInteractionHandler(WorkstationId id);
