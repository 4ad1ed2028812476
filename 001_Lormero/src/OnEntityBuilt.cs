/// <summary>
/// Event handler to be called when a entity is built.
/// </summary>
public delegate void EntityBuiltHandler(WorkstationId id);
