/*
 * Checks Number, whose value is a mantissa times a power of ten, for arithmetic and comparison
 * across magnitudes, for suffixed display strings, and for surviving a JSON round trip inside
 * wallet data.
 */
using System.Collections.Generic;
using Lormero.Serialization;
using Newtonsoft.Json;
using Xunit;

namespace Lormero.Tests
{
    public class NumberTests
    {
        [Fact]
        public void ArithmeticHoldsAcrossMagnitudes()
        {
            var big = new Number(1.5, 40);
            Assert.Equal(new Number(3, 40), big + big);
            Assert.Equal(new Number(1.5, 43), big * 1000);
            Assert.Equal(new Number(6, 40), new Number(2, 20) * new Number(3, 20));
            Assert.Equal(new Number(1, 40), big / 1.5f);
            // At 1.5e40, adding 1 is lost to precision, so the sum equals the original value.
            Assert.Equal(big, big + 1);
            Assert.Equal(Number.Zero, big - big);
            Assert.Equal(new Number(2.5, 0), new Number(5) / 2);
            // 4 × 2.5 gives 10, and the int cast keeps it.
            Assert.Equal(10, (int)(new Number(4) * 2.5f));
        }

        [Fact]
        public void ComparisonOrdersAmountsOfEveryMagnitude()
        {
            Assert.True(new Number(1, 30) > new Number(9.99, 29));
            Assert.True(new Number(-1) < Number.Zero);
            Assert.True(Number.Infinity > new Number(1, 300));
            Assert.True(new Number(100, 0) >= 100);
            // The same amount written with different exponents compares equal: 100 × 10^0 and 1 ×
            // 10^2.
            Assert.True(new Number(100, 0) == new Number(1, 2));
            Assert.Equal(new Number(2, 10), Mathn.Max(new Number(2, 10), new Number(3, 9)));
            Assert.Equal(Number.Zero, Mathn.Max(Number.Zero, new Number(5) - new Number(7)));
            // Truncate drops digits after the third decimal: 9.9999 and 9.9991 both become 9.999,
            // while 9.998 stays below 9.999.
            Assert.True(Mathn.Truncate(9.9999, 3) >= Mathn.Truncate(9.9991, 3));
            Assert.False(Mathn.Truncate(9.998, 3) >= Mathn.Truncate(9.999, 3));
        }

        /// <summary>
        /// Suffixes step by a thousand: K, M, B and T, then two-letter codes aa and ab. 999999
        /// rounds to 1.00M. With wholeBelowThousand set, amounts under 1000 drop their decimals.
        /// </summary>
        [Theory]
        [InlineData(0d, true, "0.00", "0")]
        [InlineData(523.456, true, "0.00", "523")]
        [InlineData(523.456, false, "0.00", "523.46")]
        [InlineData(1500d, true, "0.00", "1.50K")]
        [InlineData(999999d, true, "0.00", "1.00M")]
        [InlineData(2.5e9, false, "0.00", "2.50B")]
        [InlineData(7e12, true, "0", "7T")]
        [InlineData(1.25e15, true, "0.00", "1.25aa")]
        [InlineData(3e18, true, "0.00", "3.00ab")]
        [InlineData(-2500d, false, "0.00", "-2.50K")]
        public void NiceStringShowsSuffixedAmounts(double value, bool wholeBelowThousand, string format, string expected)
        {
            Assert.Equal(expected, new Number(value).ToNiceString(wholeBelowThousand, format));
        }

        [Fact]
        public void WalletSurvivesTheSaveRoundTrip()
        {
            // The game's JSON serialization setup is initialized before Number values are
            // serialized.
            JsonSerializationInitializer.Initialize();
            var wallets = new Dictionary<int, CurrencyData<Number>>
            {
                [0] = new CurrencyData<Number> { Current = new Number(1.234, 57), TotalEarned = new Number(5, 60) },
                [1] = new CurrencyData<Number> { Current = new Number(12.5) },
            };

            var json = JsonConvert.SerializeObject(wallets);
            var loaded = JsonConvert.DeserializeObject<Dictionary<int, CurrencyData<Number>>>(json);

            Assert.Equal(wallets[0].Current, loaded[0].Current);
            Assert.Equal(wallets[0].TotalEarned, loaded[0].TotalEarned);
            Assert.Equal(new Number(12.5), loaded[1].Current);
            // Wallet 1 has no TotalEarned set, and it loads back as Number.Zero.
            Assert.Equal(Number.Zero, loaded[1].TotalEarned);
        }
    }
}
