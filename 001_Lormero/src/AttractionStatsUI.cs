/*
 * Formats the attraction's four stats into their element labels, each prefixed with a TextMeshPro
 * sprite tag. Bonus progress is forwarded to the progress panel unchanged.
 */
using Lormero;
using Lormero.Formatters;
using UnityEngine;

public class AttractionStatsUI : MonoBehaviour
{
    [SerializeField] private AttractionStatsElementUI roundTime;
    [SerializeField] private AttractionStatsElementUI queueSize;
    [SerializeField] private AttractionStatsElementUI capacity;
    [SerializeField] private AttractionStatsElementUI income;

    [SerializeField] private AttractionBonusProgressUI progressUI;

    public void SetBonusProgress(float nextBonus, int currentBonusLevel, int currentLevel, int nextBonusLevel, int hardCurrencyBonus, string currencyEmoji)
    {
        progressUI.Setup(nextBonus, currentBonusLevel, currentLevel, nextBonusLevel, hardCurrencyBonus, currencyEmoji);
    }

    public void SetRoundTime(float roundTime)
    {
        // Round time is given in seconds and shown as a single unit through the shared time
        // formatter.
        this.roundTime.SetValue("<sprite name=Clock> " + TimeFormatter.FormatSingleUnit(roundTime, TimeFormatterUnit.Seconds));
    }

    public void SetQueueSize(int queueSize)
    {
        this.queueSize.SetValue("<sprite name=Queue> " + queueSize);
    }

    public void SetCapacity(int capacity)
    {
        this.capacity.SetValue("<sprite name=Capacity> " + capacity);
    }

    public void SetIncome(Number income)
    {
        // Income uses the Number type's own string formatting with the pattern 0.00.
        this.income.SetValue("<sprite name=Profit> " + income.ToNiceString(false, "0.00"));
    }
}
