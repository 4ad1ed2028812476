/*
 * Keeps a map score equal to the sum of the scoreables' current scores, capped at MaxScore, and
 * recomputes it whenever any of three score events fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapScoreModel : IMapScoreModel
{
	public event Action OnScoreChanged;
	public int Score { get; private set; }
	public int MaxScore { get; }

	/// <summary>
	/// The sequence is enumerated again on every evaluation and in Dispose, so a deferred query is
	/// re-run each time.
	/// </summary>
	private readonly IEnumerable<IScoreable> scoreables;

	public MapScoreModel(int maxScore, IEnumerable<IScoreable> scoreables)
	{
		this.MaxScore = maxScore;
		this.scoreables = scoreables;

		foreach (var scoreable in scoreables)
		{
			scoreable.OnIncomeScoreChanged += EvaluateScore;
			scoreable.OnQueueScoreChanged += EvaluateScore;
			scoreable.OnCapacityScoreChanged += EvaluateScore;
		}
		
		EvaluateScore();
	}

	private void EvaluateScore()
	{
		var prevScore = this.Score;
		// For example, scores of 40, 30 and 50 with a MaxScore of 100 give 100.
		this.Score = Mathf.Min(MaxScore,
			scoreables.Sum(x => x.CurrentScore));
		
		// Listeners are notified only when the capped value actually changes.
		if (this.Score != prevScore)
		{
			this.OnScoreChanged?.Invoke();
		}
	}

	public void Dispose()
	{
		foreach (var scoreable in scoreables)
		{
			scoreable.OnIncomeScoreChanged -= EvaluateScore;
			scoreable.OnQueueScoreChanged -= EvaluateScore;
			scoreable.OnCapacityScoreChanged -= EvaluateScore;
		}
	}
}
