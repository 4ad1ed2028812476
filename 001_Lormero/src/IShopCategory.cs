/// <summary>
/// Shop category that toggles its active state and its loading state separately.
/// </summary>
public interface IShopCategory {
    void SetActive(bool active);
    void SetLoadingActive(bool active);
}
