/*
 * Formats a byte count in 1024-based units with a fixed number of decimals. It keeps dividing by
 * 1024 while the rounded value is still 1000 or more, so 1536 gives "1.5 KB" and 1000 bytes
 * already gives "1.0 KB".
 */
using System;

namespace Lormero.Formatters
{
    public static class ByteFormatter
    {
        private static readonly string[] suffixes = new[] {
            "bytes", "KB", "MB", "GB", "TB", "PB" };

        public static string Format(ulong value, int decimalPlaces = 1)
        {
            int i = 0;
            float dValue = value;
            while (Math.Round(dValue, decimalPlaces) >= 1000)
            {
                dValue /= 1024;
                i++;
            }

            return string.Format("{0:n" + decimalPlaces + "} {1}", dValue, suffixes[i]);
        }
    }
}
