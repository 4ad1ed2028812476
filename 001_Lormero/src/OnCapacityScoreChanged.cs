/// <summary>
/// Event handler to be called when a stadium's capacity score has changed.
/// </summary>
public delegate void CapacityScoreChangedHandler();
