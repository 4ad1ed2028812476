/// <summary>
/// Event handler to be called when the current attraction changes.
/// </summary>
public delegate void AttractionChangedHandler(WorkstationId currentAttraction);
