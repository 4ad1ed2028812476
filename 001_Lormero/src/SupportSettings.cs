public static partial class Settings
{
    
    public static class SupportSettings
    {
        /// <summary>
        /// Compile-time constant: its value is copied into every assembly that reads it, so
        /// changing it requires rebuilding those assemblies.
        /// </summary>
        public const string EMAIL = "support@studio.example";
    }
}
