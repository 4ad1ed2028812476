/*
 * Counts stadium, queue and capacity upgrades in the shared analytics data and forwards an
 * analytics event only at milestone counts. In each table the key is the count from which a step
 * applies, and the largest key not above the count selects the step.
 */
using Lormero;
using System.Collections.Generic;
using System.Linq;

public class MapAttractionModelAnalytics
{
    public static readonly Dictionary<int, int> StadiumMilestones = new()
    {
        { 1, 10 },
        { 100, 10 },
        { 500, 100 },
        { 1000, 500 },
        { 5000, 1000 },
        { 10000, 5000 },
    };
    public static readonly Dictionary<int, int> QueueMilestones = new()
    {
        { 1, 1 },
        { 10, 10 },
        { 50, 50 },
        { 100, 100 },
        { 1000, 500 },
    };
    public static readonly Dictionary<int, int> CapacityMilestones = new()
    {
        { 1, 1 },
        { 10, 10 },
        { 50, 50 },
        { 100, 100 },
        { 1000, 500 },
    };

    private readonly GameContextAnalyticsData analyticsData;
    private readonly IAnalyticsManager analytics;

    public MapAttractionModelAnalytics(GameContextAnalyticsData analyticsData, IAnalyticsManager analytics)
    {
        this.analyticsData = analyticsData;
        this.analytics = analytics;
    }

    public void ImprovedStadium()
    {
        var count = ++analyticsData.StadiumUpgradeCount;
        var closest = StadiumMilestones.Keys.Last(x => x <= count);
        var nextIncrement = StadiumMilestones[closest];
        // Stadium also reports exactly at each key. Count 100 reports, 105 does not, and 110 does
        // with step 10. Count 500 reports, 600 does, and 650 does not with step 100.
        if (count != closest && count % nextIncrement != 0)
            return;

        analytics.ImprovedStadium(count);
    }

    public void QueueUpgraded()
    {
        var count = ++analyticsData.QueueUpgradeCount;
        var closest = QueueMilestones.Keys.Last(x => x <= count);
        var nextIncrement = QueueMilestones[closest];
        // Queue and seat counts report only on multiples of the step. Count 7 reports (step 1), 30
        // reports (step 10), and 75 does not (key 50, step 50).
        if (count % nextIncrement != 0)
            return;

        analytics.QueueUpgraded(count);
    }

    public void SeatsUpgraded()
    {
        var count = ++analyticsData.CapacityUpgradeCount;
        var closest = CapacityMilestones.Keys.Last(x => x <= count);
        var nextIncrement = CapacityMilestones[closest];
        if (count % nextIncrement != 0)
            return;

        analytics.SeatsUpgraded(count);
    }
}
