namespace Lormero.Localization
{
    /// <summary>
    /// Terms of texts shared across the game.
    /// </summary>
    public static class LanguageStrings
    {
        public const string SoftCurrency = "Generic/generic_soft_currency";
        public const string HardCurrency = "Generic/generic_hard_currency";
    }
}
