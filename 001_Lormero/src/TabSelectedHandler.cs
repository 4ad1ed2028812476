/// <summary>
/// Callback type passing the selected tab as a plain int id.
/// </summary>
public delegate void TabSelectedHandler(int selectedTabId);
