using I2.Loc;

/// <summary>
/// Text of a localization term in the active language. It is looked up on every read, so it
/// follows a language change; a term with no translation reads as the term itself.
/// </summary>
public class LocalizedText
{
    private readonly string term;

    public LocalizedText(string term)
    {
        this.term = term;
    }

    public string Value => Translate(term);

    /// <summary>
    /// Replaces the placeholders $0, $1, ... or {0}, {1}, ... with the arguments in order.
    /// </summary>
    public string Format(params object[] args) => Format(Value, args);

    public override string ToString() => Value;

    public static implicit operator string(LocalizedText text) => text.Value;

    internal static string Translate(string term)
    {
        string translation = LocalizationManager.GetTranslation(term);
        return string.IsNullOrEmpty(translation) ? term : translation;
    }

    internal static string Format(string text, object[] args)
    {
        // From the last index down, so $1 does not match the start of $10.
        for (int i = args.Length - 1; i >= 0; i--)
        {
            text = text.Replace("$" + i, args[i]?.ToString()).Replace("{" + i + "}", args[i]?.ToString());
        }

        return text;
    }
}
