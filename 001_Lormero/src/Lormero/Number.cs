/*
 * Wraps a double as a value type for game amounts. Arithmetic and comparison operators work
 * directly on the double, and int, float and double convert in implicitly. The JSON converter
 * writes and reads a bare number. ToNiceString shortens large values into thousands groups with
 * letter suffixes for display.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Lormero
{
    /// <summary>
    /// The amount type of soft currency, costs and incomes. Saved as a plain JSON number.
    /// </summary>
    [JsonConverter(typeof(Number.Converter))]
    public readonly struct Number : IEquatable<Number>, IComparable<Number>
    {
        /// <summary>
        /// Indexed by thousands group: 0 is plain, 1 is K for 10^3, up to 4 for T at 10^12. Groups
        /// past the table get two letters from Suffix.
        /// </summary>
        private static readonly string[] suffixes = { "", "K", "M", "B", "T" };

        public static Number Zero => new Number(0d);
        public static Number One => new Number(1d);
        public static Number Infinity => new Number(double.PositiveInfinity);

        internal readonly double value;

        public Number(double value)
        {
            this.value = value;
        }

        /// <summary>
        /// Scientific form: (1.5, 6) gives 1,500,000.
        /// </summary>
        public Number(double decimalValue, long powerValue)
        {
            this.value = decimalValue * Math.Pow(10d, powerValue);
        }

        /// <summary>
        /// The mantissa for PowerValue: 1,500,000 gives power 6 and decimal 1.5. Zero gives 0 for
        /// both, since Log10(0) is negative infinity.
        /// </summary>
        public double DecimalValue => this.value == 0d ? 0d : this.value / Math.Pow(10d, PowerValue);

        public long PowerValue => this.value == 0d ? 0L : (long)Math.Floor(Math.Log10(Math.Abs(this.value)));

        public bool IsApproximatelyZero() => Math.Abs(this.value) < 1e-6;

        /// <summary>
        /// Thousands and up are shown as the format over a suffix (K, M, B, T, then aa, ab, …);
        /// below a thousand the value is shown whole, or with the format when wholeBelowThousand is false.
        /// </summary>
        public string ToNiceString(bool wholeBelowThousand = true, string format = "0.00")
        {
            var abs = Math.Abs(this.value);
            if (double.IsInfinity(abs))
            {
                return this.value.ToString(CultureInfo.InvariantCulture);
            }

            // The group is floor(log10 / 3): 12,340 has log 4.09, so group 1, scaled 12.34, shown
            // as 12.34K.
            var group = abs < 1000d ? 0 : (int)(Math.Log10(abs) / 3d);
            var scaled = this.value / Math.Pow(1000d, group);
            var pattern = group == 0 && wholeBelowThousand ? "0" : format;
            // Counts the digits after the point in the pattern: "0.00" gives 2, and "0" gives 0.
            var decimals = pattern.Contains('.') ? pattern.Length - pattern.IndexOf('.') - 1 : 0;
            // Rounding can carry a value into the next group. 999,999 is group 1, scaled 999.999,
            // which rounds at two decimals to 1000.00, so it becomes 1.00M instead of 1000.00K.
            if (Math.Abs(Math.Round(scaled, decimals)) >= 1000d)
            {
                scaled /= 1000d;
                group++;
                pattern = format;
            }

            return scaled.ToString(pattern, CultureInfo.InvariantCulture) + Suffix(group);
        }

        private static string Suffix(int group)
        {
            if (group < suffixes.Length)
            {
                return suffixes[group];
            }

            var index = group - suffixes.Length;
            // Two base-26 letters from the index after T: group 5 is aa, 6 is ab, and 31 is ba.
            return new string(new[] { (char)('a' + index / 26), (char)('a' + index % 26) });
        }

        public static implicit operator Number(int value) => new Number(value);
        public static implicit operator Number(float value) => new Number(value);
        public static implicit operator Number(double value) => new Number(value);
        public static explicit operator int(Number number) => (int)number.value;

        public static Number operator +(Number a, Number b) => new Number(a.value + b.value);
        public static Number operator -(Number a, Number b) => new Number(a.value - b.value);
        public static Number operator *(Number a, Number b) => new Number(a.value * b.value);
        public static Number operator /(Number a, Number b) => new Number(a.value / b.value);

        /// <summary>
        /// Compares the raw doubles, so NaN is never == to itself, while Equals treats two NaN
        /// values as equal.
        /// </summary>
        public static bool operator ==(Number a, Number b) => a.value == b.value;
        public static bool operator !=(Number a, Number b) => a.value != b.value;
        public static bool operator <(Number a, Number b) => a.value < b.value;
        public static bool operator >(Number a, Number b) => a.value > b.value;
        public static bool operator <=(Number a, Number b) => a.value <= b.value;
        public static bool operator >=(Number a, Number b) => a.value >= b.value;

        public bool Equals(Number other) => this.value.Equals(other.value);
        public override bool Equals(object obj) => obj is Number other && Equals(other);
        public override int GetHashCode() => this.value.GetHashCode();
        public int CompareTo(Number other) => this.value.CompareTo(other.value);
        public override string ToString() => this.value.ToString(CultureInfo.InvariantCulture);

        internal sealed class Converter : JsonConverter<Number>
        {
            public override void WriteJson(JsonWriter writer, Number number, JsonSerializer serializer)
            {
                writer.WriteValue(number.value);
            }

            public override Number ReadJson(JsonReader reader, Type objectType, Number existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                return new Number(Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
            }
        }
    }
}
