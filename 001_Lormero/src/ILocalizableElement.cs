/// <summary>
/// Element that sets up its localized texts when SetupLocalizations is called.
/// </summary>
public interface ILocalizableElement {
    void SetupLocalizations();
}
