/*
 * Checks workstation balance rules against a balance built by hand: bonus intervals around a
 * level, the bonus at and between bonus levels, upgrade cost growth up to the maximum level, and
 * queue and capacity values read from the level rows.
 */
using System.Globalization;
using Lormero;
using Xunit;

public class MapRulesTests
{
    /// <summary>
    /// Bonus levels 10, 25 and 50 with multipliers 2, 1.5 and 3.
    /// </summary>
    private static readonly WorkstationLevelBonusData[] bonuses =
    {
        new WorkstationLevelBonusData(10, 2f),
        new WorkstationLevelBonusData(25, 1.5f),
        new WorkstationLevelBonusData(50, 3f),
    };

    /// <summary>
    /// Converts a Number through its invariant-culture string, so that the results can be compared
    /// as doubles with a precision.
    /// </summary>
    private static double D(Number n) => double.Parse(n.ToString(), CultureInfo.InvariantCulture);

    private static WorkstationBalanceModel CreateBalance()
    {
        var levels = new[]
        {
            new WorkstationLevelBalanceData(1, 4, 50, 2, 80),
            new WorkstationLevelBalanceData(2, 6, 500, 0, 0),
        };
        var data = new WorkstationBalanceData(WorkstationId.Workstation1, 60, 100, 1.15f, 10, 2, 5f, MapId.Map0, 1000, bonuses, levels, 100);
        var balance = new WorkstationBalanceModel(data);
        // CacheBalance is called before any query, because the tests read values from the model
        // straight away.
        balance.CacheBalance();
        return balance;
    }

    /// <summary>
    /// Below 10 the interval runs from 0 to 10. From 10 it is interval 1 (10 to 25). From 25 it
    /// stays interval 2 (25 to 50), even at 50 and 99, because no bonus comes after it.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0, 10)]
    [InlineData(9, 0, 0, 10)]
    [InlineData(10, 1, 10, 25)]
    [InlineData(24, 1, 10, 25)]
    [InlineData(25, 2, 25, 50)]
    [InlineData(50, 2, 25, 50)]
    [InlineData(99, 2, 25, 50)]
    public void BonusIntervalSurroundsTheLevel(int level, int index, int current, int next)
    {
        Assert.Equal(new LevelBonusInterval(index, current, next), LevelBonusIntervalCalculator.GetLevelBonusInterval(bonuses, level));
    }

    [Fact]
    public void CrossingABonusLevelChangesTheInterval()
    {
        var balance = CreateBalance();

        Assert.True(balance.GetLevelBonusInterval(9) == balance.GetLevelBonusInterval(1));
        Assert.True(balance.GetLevelBonusInterval(10) != balance.GetLevelBonusInterval(9));
        // Level 10 is a bonus level and yields 2, while 11 yields 1. The total at 30 multiplies
        // the bonuses passed: 2 × 1.5 = 3.
        Assert.Equal(2f, balance.GetLevelBonus(10));
        Assert.Equal(1f, balance.GetLevelBonus(11));
        Assert.Equal(3f, balance.GetTotalLevelBonus(30));
    }

    [Fact]
    public void UpgradeCostGrowsByTheIncreaseAndStopsAtMaxLevel()
    {
        var balance = CreateBalance();

        // Each level multiplies the cost by 1.15: 100, then 115, then 132.25. From level 60 on the
        // cost no longer grows, so levels 60 and 80 cost the same.
        Assert.Equal(100.0, D(balance.GetUpgradeCost(1)), 6);
        Assert.Equal(115.0, D(balance.GetUpgradeCost(2)), 3);
        Assert.Equal(132.25, D(balance.GetUpgradeCost(3)), 3);
        Assert.Equal(D(balance.GetUpgradeCost(60)), D(balance.GetUpgradeCost(80)));
    }

    [Fact]
    public void QueueAndCapacityCostsComeFromTheLevelRows()
    {
        var balance = CreateBalance();

        // Queue size 6 and queue cost 500 come from the second row. Capacity cost 80 comes from
        // the first row, even when asked for level 3.
        Assert.Equal(2, balance.MaxQueueLevel);
        Assert.Equal(1, balance.MaxCapacityLevel);
        Assert.Equal(6, balance.GetQueueSize(5));
        Assert.Equal(500.0, D(balance.GetQueueUpgradeCost(2)), 6);
        Assert.Equal(80.0, D(balance.GetCapacityUpgradeCost(3)), 6);
    }
}
