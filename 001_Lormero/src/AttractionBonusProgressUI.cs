/*
 * Fills a progress panel toward the next attraction bonus level. Setup places the current level on
 * a fill bar between the last and the next bonus level and writes both level labels. It shows the
 * bonus texts only while the current level is below the next bonus level. The panel keeps no state
 * beyond its serialized references, so Setup can be called again to refresh it.
 */
using TMPro;
using UnityEngine;

public class AttractionBonusProgressUI : MonoBehaviour
{
    private readonly LocalizedText shortLevelString = new LocalizedText("Generic/generic_level_abbreviation");
    private readonly LocalizedText levelString = new LocalizedText("Generic/generic_level_number");

    [SerializeField] private TextMeshProUGUI currentLevelText;
    [SerializeField] private TextMeshProUGUI nextBonusLevelText;
    [SerializeField] private TextMeshProUGUI nextBonusText;
    [SerializeField] private TextMeshProUGUI nextHardCurrencyBonusText;
    [SerializeField] private ContinuousFillBarUI fillBarUI;

    public void Setup(float nextBonus, int currentBonusLevel, int currentLevel, int nextBonusLevel, int nextBonusHardCurrency, string currencyEmoji)
    {
        // Max level is found only by equality, so the caller must pass the same value for
        // currentLevel and nextBonusLevel once no further bonus exists.
        bool isMaxLevel = currentLevel == nextBonusLevel;

        // InverseLerp clamps to 0..1. For example, bonus levels 10 and 20 with current level 15
        // give 0.5. When both bounds are equal, Unity returns 0.
        float progress = Mathf.InverseLerp(currentBonusLevel, nextBonusLevel, currentLevel);
        fillBarUI.UpdateSlider(progress);

        currentLevelText.text = shortLevelString.Format(currentLevel);
        nextBonusLevelText.text = levelString.Format(nextBonusLevel);

        // At max level the texts are not rebuilt. They keep their old contents and are hidden just
        // below.
        if (!isMaxLevel)
        {
            nextBonusText.text = currencyEmoji + "+" + nextBonus + "%";
            nextHardCurrencyBonusText.text = CurrencyType.Hard.ToString().ToEmojiTag() + "+" + nextBonusHardCurrency;
        }

        nextBonusText.SetActive(!isMaxLevel);
        nextHardCurrencyBonusText.SetActive(!isMaxLevel);
    }
}
