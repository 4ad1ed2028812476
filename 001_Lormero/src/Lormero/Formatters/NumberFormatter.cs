/*
 * Extension methods that render numbers for display: space-grouped integers through one shared
 * invariant-based format, percentages from fractions, multipliers, and a sign prefix. The
 * percentage and multiplier methods pass no format provider, so their decimal and group separators
 * follow the current culture.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Lormero.Formatters
{
    public static class NumberFormatter
    {
        public static readonly NumberFormatInfo SpacedThousandFormat;

        static NumberFormatter()
        {
            // The invariant culture's NumberFormatInfo is read-only, so it is cloned before the
            // group separator can be changed.
            SpacedThousandFormat = (NumberFormatInfo) CultureInfo.InvariantCulture.NumberFormat.Clone();
            SpacedThousandFormat.NumberGroupSeparator = " ";
        }

        /// <summary>
        /// "#,0" groups thousands with spaces and shows no decimals; for example, 1234567 becomes
        /// "1 234 567".
        /// </summary>
        public static string ToSpacedThousandString(this int value) =>
            value.ToString("#,0", SpacedThousandFormat);
        
        public static string ToSpacedThousandString(this ulong value) =>
            value.ToString("#,0", SpacedThousandFormat);
        
        public static string ToPercentString(this float value, bool includeSymbol = true, int decimalPlaces = 1)
        {
            // The value is a fraction, so 0.125 with one decimal place gives "12.5%".
            var text = (value*100f).ToString(string.Format("N{0}", decimalPlaces));
            if (includeSymbol)
                text += "%";
            return text;
        }

        public static string ToInversePercentString(
            this float value,
            bool includeSymbol = true,
            int decimalPlaces = 1)
        {
            // Shows the remaining share of the fraction: 0.25 gives "75.0%".
            var text = ((100.0f - value*100.0f).ToString(string.Format("N{0}", decimalPlaces)));
            if (includeSymbol)
                text += "%";
            return text;
        }

        public static string ToPositivePercentString(
            this float value,
            bool includeSymbol = true,
            int decimalPlaces = 1)
        {
            return "+" + value.ToPercentString(includeSymbol, decimalPlaces);
        }

        public static string ToNegativePercentString(
            this float value,
            bool includeSymbol = true,
            int decimalPlaces = 1)
        {
            return "-" + value.ToPercentString(includeSymbol, decimalPlaces);
        }

        public static string ToMultiplierString(this float value, int decimalPlaces = 1)
        {
            // For example, 1.5 with one decimal place gives "1.5x".
            return value.ToString("N" + decimalPlaces) + "x";
        }
        
        /// <summary>
        /// Works for built-in numeric types. Convert.ChangeType throws for a type that does not
        /// implement IConvertible, and a value equal to zero returns an empty string.
        /// </summary>
        public static string ToSign(this IComparable comparable)
        {
            // Compares against a zero of the same type as the value.
            var zero = Convert.ChangeType(0, comparable.GetType(), CultureInfo.InvariantCulture);
            if (comparable.CompareTo(zero) > 0)
            {
                return "+";
            }

            if (comparable.CompareTo(zero) < 0)
            {
                return "-";
            }

            return string.Empty;
        }
    }
}
