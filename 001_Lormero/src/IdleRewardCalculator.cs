/*
 * Computes the currency earned while the player was away. Time covered by timed income boosts pays
 * a boosted rate, and the rest pays the base rate. GetBoostIntervals flattens overlapping boosts
 * into consecutive segments, each carrying the summed multiplier of the boosts that cover it. The
 * private helpers then drop segments outside the idle window and walk what is left, using up idle
 * seconds. Idle time that no boosted segment uses is paid at rewardPerSecond.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero;

public static class IdleRewardCalculator
{
	/// <summary>
	/// This is the shortest segment GetBoostIntervals emits, in seconds. Gaps shorter than a second
	/// between events are widened to this length.
	/// </summary>
	public const double MIN_INTERVAL_DURATION = 1;

	public static Number GetIdleReward(Number rewardPerSecond, double idleTime, IReadOnlyList<TimedBoostActivation> incomeBoosts, IDateTimeProvider dateTime)
	{
		var rewardDuringActiveIncomeMultiplier = GetIdleRewardWithIncomeBoost(rewardPerSecond, idleTime, incomeBoosts, dateTime, out var idleTimeRemaining);
		var rewardDuringNormalIncomeMultiplier = rewardPerSecond * idleTimeRemaining;

		return rewardDuringActiveIncomeMultiplier + rewardDuringNormalIncomeMultiplier;
	}

	private static Number GetIdleRewardWithIncomeBoost(Number rewardPerSecond, double idleTime, IReadOnlyList<TimedBoostActivation> boosts, IDateTimeProvider dateTime, out double idleTimeRemaining)
	{
		var intervals = GetBoostIntervals(boosts);
		DiscardIntervalsEndingBeforeIdleStartTime(intervals, idleTime, dateTime);
		DiscardIntervalsStartingAfterUtcNow(intervals, dateTime);

		var rewardSum = Number.Zero;
		var idleStartDate = dateTime.UtcNow - TimeSpan.FromSeconds(idleTime);

		foreach (var boost in intervals)
		{
			// Gap spans with no covering boost are left to the base rate.
			if (boost.Multiplier == 0)
			{
				continue;
			}

			// Only the part of a span after idle start counts.
			var spanTime = boost.StartDate < idleStartDate
				? Math.Max(0.0, boost.TimeSpent - (idleStartDate - boost.StartDate).TotalSeconds)
				: boost.TimeSpent;
			// Example: 100 s of idle time and a 2x segment that starts 30 s before idle start and
			// lasts 50 s. spanTime is 20, so this adds 40·rewardPerSecond and leaves 80 s for the
			// base rate.
			var timeSpent = Math.Min(idleTime, spanTime);
			idleTime -= timeSpent;
			rewardSum += rewardPerSecond * boost.Multiplier * timeSpent;
		}

		idleTimeRemaining = idleTime;

		return rewardSum;
	}

	public static List<TimedBoostActivation> GetBoostIntervals(IReadOnlyList<TimedBoostActivation> boosts)
	{
		var intervals = new List<TimedBoostActivation>();
		var candidates = new List<BoostCandidate>();

		if (boosts.Count == 0)
		{
			return intervals;
		}

		MapId mapId = boosts[0].MapId;
		WorkstationId workstationId = boosts[0].WorkstationId;

		// Seed segment with duration 0, placed one second before the first listed boost's start.
		// It only gives the sweep a starting EndDate.
		var initialLastSegment = new TimedBoostActivation(mapId, workstationId, boosts[0].BoostType, boosts[0].StartDate.Subtract(TimeSpan.FromSeconds(1)), 1, 0, "", false);
		var lastSegment = initialLastSegment;

		var maxDate = boosts.Max(x => x.EndDate);

		// The loop condition guarantees that some boost still ends after the last segment, so
		// candidates is never empty when MinBy runs.
		while (lastSegment.EndDate < maxDate)
		{
			//find next possible candidates given last segment
			for (var i = 0; i < boosts.Count; i++)
			{
				var boost = boosts[i];

				// A boost that has not started yet offers its start as the next event; a boost
				// already running offers its end.
				if (boost.StartDate > lastSegment.EndDate)
				{
					candidates.Add(new BoostCandidate(boost.StartDate, boost));
				}
				else if (boost.EndDate > lastSegment.EndDate)
				{
					candidates.Add(new BoostCandidate(boost.EndDate, boost));
				}
			}

			//the first cnadidate to bump up the multiplier given last segment is the first to appear chroinologically
			var closestCandidate = candidates.MinBy(x => x.KeyTime);
			var duration = (closestCandidate.KeyTime - lastSegment.EndDate).TotalSeconds;

			if (duration < MIN_INTERVAL_DURATION)
			{
				duration = MIN_INTERVAL_DURATION;
			}

			//new segment is limited by this candidate or last segment end time
			var newSegment = new TimedBoostActivation(
				mapId,
				workstationId,
				lastSegment.BoostType,
				lastSegment.EndDate,
				0,
				duration,
				"",
				closestCandidate.Boost.IsPermanent
				);

			for (var i = 0; i < boosts.Count; i++)
			{
				var boost = boosts[i];

				// Adds up the multipliers of every boost that spans the whole segment, so overlaps
				// add: 2x and 3x together give 5. An uncovered gap stays at 0.
				if (boost.StartDate <= newSegment.StartDate && boost.EndDate >= newSegment.EndDate)
				{
					newSegment.Multiplier += boost.Multiplier;
				}
			}

			intervals.Add(newSegment);
			candidates.Clear();

			lastSegment = newSegment;
		}

		// Drops the first segment, the one built from the seed.
		intervals.RemoveAt(0);

		return intervals;
	}

	private static void DiscardIntervalsEndingBeforeIdleStartTime(List<TimedBoostActivation> intervals, double idleTime, IDateTimeProvider dateTime)
	{
		var idleStartDate = dateTime.UtcNow - TimeSpan.FromSeconds(idleTime);
		var index = intervals.FindLastIndex(x => x.StartDate < idleStartDate);

		if (index != -1)
		{
			// Removes everything before that segment but keeps the segment itself, because it may
			// reach past idle start.
			intervals.RemoveRange(0, index);
		}
	}

	private static void DiscardIntervalsStartingAfterUtcNow(List<TimedBoostActivation> intervals, IDateTimeProvider dateTime)
	{
		for (var i = 0; i < intervals.Count; i++)
		{
			// i-- makes the loop revisit the slot that the next element has just shifted into.
			if (intervals[i].StartDate > dateTime.UtcNow)
			{
				intervals.RemoveAt(i--);
			}
		}
	}
}
