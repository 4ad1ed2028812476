using System;

namespace Lormero
{
    /// <summary>
    /// Maths over Number.
    /// </summary>
    public static class Mathn
    {
        public static Number Max(Number a, Number b) => new Number(Math.Max(a.value, b.value));

        public static Number Abs(Number number) => new Number(Math.Abs(number.value));

        public static bool IsApproximatelyZero(Number number) => number.IsApproximatelyZero();

        public static bool IsNegative(Number number) => number.value < 0d;

        /// <summary>
        /// Drops the digits after the given number of decimals: 9.9999 at 3 gives 9.999.
        /// </summary>
        public static Number Truncate(Number number, int decimals)
        {
            var factor = Math.Pow(10d, decimals);
            return new Number(Math.Truncate(number.value * factor) / factor);
        }
    }
}
