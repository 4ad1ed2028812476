/*
 * Caches one term's translation and translates again only when the current language code differs
 * from the cached one or nothing is cached yet.
 */
using I2.Loc;

/// <summary>
/// Localized text for static fields: the translation is kept until the active language changes.
/// </summary>
public class StaticLocalizedText
{
    private readonly string term;
    private string language;
    private string value;

    public StaticLocalizedText(string term)
    {
        this.term = term;
    }

    public string Value
    {
        get
        {
            // The null check on value covers a first read where the cached language already
            // matches, such as both being null.
            if (language != LocalizationManager.CurrentLanguageCode || value == null)
            {
                language = LocalizationManager.CurrentLanguageCode;
                value = LocalizedText.Translate(term);
            }

            return value;
        }
    }

    public string Format(params object[] args) => LocalizedText.Format(Value, args);

    public override string ToString() => Value;

    public static implicit operator string(StaticLocalizedText text) => text.Value;
}
