/*
 * Extends the base upgrade row with an icon and a percentage label. Its Setup runs the base Setup
 * first, then writes the additionalOfflineTime argument into the percentage text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PermanentMultiplierUpgradeUIElement : PermanentUpgradeUIElement
{
    [SerializeField] private TextMeshProUGUI multiplierPercentageText;
    [SerializeField] private Image icon;

    public void Setup(
        string id,
        string title,
        string price,
        string additionalOfflineTime,
        Sprite icon)
    {
        Setup(id, title, price);
        this.icon.sprite = icon;
        multiplierPercentageText.text = additionalOfflineTime;
    }
}
