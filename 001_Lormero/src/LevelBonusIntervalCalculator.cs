/*
 * Finds the bonus levels around a level, with bonus levels ascending: for bonuses at 10, 25 and
 * 50, level 30 gives (2, 25, 50), as does level 60, clamped to 50 and lowered to 49; level 5 gives
 * (0, 0, 10).
 */
using System.Linq;
using UnityEngine;

public static class LevelBonusIntervalCalculator
{
    public static LevelBonusInterval GetLevelBonusInterval(WorkstationLevelBonusData[] levelBonuses, int level)
    {
        level = Mathf.Min(level, levelBonuses[levelBonuses.Length - 1].Level);

        if (level == levelBonuses.Last().Level)
        {
            level--;
        }

        var prevIndex = levelBonuses.FindLastIndex(x => x.Level <= level);
        var prevBonusLevel = prevIndex == -1 ? 0 : levelBonuses[prevIndex].Level;
        var nextBonusLevel = levelBonuses.FirstOrDefault(x => x.Level > level).Level;
        return new LevelBonusInterval(prevIndex + 1, prevBonusLevel, nextBonusLevel);
    }
}
