public static partial class Settings
{
    public static class WalletSettings
    {
        /// <summary>
        /// Declared as float; any integer-typed wallet amount needs an explicit cast to use it.
        /// </summary>
        public const float INITIAL_SOFT_CURRENCY_AMOUNT = 100;
    }
}
