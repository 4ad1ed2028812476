/*
 * Holds a reward's type and amount. The type-only constructor leaves Amount at its default of 0.
 */
namespace Lormero.Ads.Core
{
    public class AdReward : IReward
    {
        public string Type { get; private set; }
        public double Amount { get; private set; }

        public AdReward(string type, double amount)
        {
            Type = type;
            Amount = amount;
        }

        public AdReward(string type)
        {
            Type = type;
        }
    }
}
