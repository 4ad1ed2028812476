/*
 * Writes one preformatted stat string into a single text field.
 */
using TMPro;
using UnityEngine;

public class AttractionStatsElementUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI statValue;

    public void SetValue(string statValue)
    {
        this.statValue.text = statValue;
    }
}
