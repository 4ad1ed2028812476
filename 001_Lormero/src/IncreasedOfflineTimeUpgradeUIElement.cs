/*
 * Permanent upgrade element that, besides the base id, title and price, also shows an icon and the
 * additional offline time text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IncreasedOfflineTimeUpgradeUIElement : PermanentUpgradeUIElement
{
    [SerializeField] private TextMeshProUGUI additionalOfflineTimeText;
    [SerializeField] private Image icon;

    public void Setup(string id, string title, string price, string additionalOfflineTime, Sprite icon)
    {
        Setup(id, title, price);
        this.icon.sprite = icon;
        additionalOfflineTimeText.text = additionalOfflineTime;
    }
}
