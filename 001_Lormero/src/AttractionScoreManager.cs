/*
 * Computes an attraction's score as a weighted sum of its income, queue and capacity upgrade
 * levels, capped at MaxScore. Each upgrade handler stores the new level and raises its own event
 * only if the total actually changed. The weights come from the game settings.
 */
using UnityEngine;

public class AttractionScoreManager : IScoreable
{
    public event IncomeScoreChangedHandler OnIncomeScoreChanged;
    public event QueueScoreChangedHandler OnQueueScoreChanged;
    public event CapacityScoreChangedHandler OnCapacityScoreChanged;

    public int MaxScore { get; }

    public int CurrentScore { get; private set; }

    public readonly int IncomeScore;
    public readonly int QueueScore;
    public readonly int CapacityScore;

    private int currentIncomeLevel;
    private int currentQueueLevel;
    private int currentCapacityLevel;

    public AttractionScoreManager(GeneralGameSettingsData settings, int maxScore, int incomeLevel, int queueLevel, int capacityLevel)
    {
        MaxScore = maxScore;
        IncomeScore = settings.IncomeUpgradeScoreValue;
        QueueScore = settings.QueueUpgradeScoreValue;
        CapacityScore = settings.CapacityUpgradeScoreValue;

        currentIncomeLevel = incomeLevel;
        currentQueueLevel = queueLevel;
        currentCapacityLevel = capacityLevel;

        // Sets the starting score; its change flag is ignored, so construction raises no event.
        UpdateScore();
    }

    public void HandleIncomeUpgrade(int currentLevel)
    {
        currentIncomeLevel = currentLevel;

        if (UpdateScore())
        {
            OnIncomeScoreChanged?.Invoke();
        }
    }

    public void HandleQueueUpgrade(int currentLevel)
    {
        currentQueueLevel = currentLevel;

        if (UpdateScore())
        {
            OnQueueScoreChanged?.Invoke();
        }
    }

    public void HandleCapacityUpgrade(int currentLevel)
    {
        currentCapacityLevel = currentLevel;

        if (UpdateScore())
        {
            OnCapacityScoreChanged?.Invoke();
        }
    }

    /// <summary>
    /// Example: levels 2, 1 and 3 with weights 10, 5 and 5 give 20 + 5 + 15 = 40, cut to 30 when
    /// MaxScore is 30. Once the cap is reached, further upgrades return false and raise no event.
    /// </summary>
    private bool UpdateScore()
    {
        var tempScore = currentIncomeLevel * IncomeScore;
        tempScore += currentQueueLevel * QueueScore;
        tempScore += currentCapacityLevel * CapacityScore;
        tempScore = Mathf.Min(MaxScore, tempScore);

        var hasChanged = tempScore != CurrentScore;
        CurrentScore = tempScore;

        return hasChanged;
    }
}
