/// <summary>
/// Callback type receiving the current per-second production as a Lormero.Number.
/// </summary>
public delegate void ProductionChangedHandler(Lormero.Number currentProductionPerSecond);
