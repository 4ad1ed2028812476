/// <summary>
/// Exposes a localization tag alongside the localized name used for display.
/// </summary>
public interface ILocalizable {
    string LocalizationTag { get; }
    string LocalizedName { get; }
}
