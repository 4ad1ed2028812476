/// <summary>
/// Parameterless callback type for queue score changes, so handlers get no score value passed in.
/// </summary>
public delegate void QueueScoreChangedHandler();
