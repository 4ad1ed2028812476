/// <summary>
/// Closes the generic sorting-order base types over CanvasId and one shared entry type.
/// </summary>
public class CanvasSortingOrder : BaseCanvasSortingOrder<CanvasId, CanvasSortingOrderEntry>
{}

public class CanvasSortingOrderEntry : BaseCanvasSortingOrderEntry<CanvasId>
{}

public class CanvasSortingOrderSettings : BaseCanvasSortingOrderSettings<CanvasId, CanvasSortingOrderEntry>
{}
