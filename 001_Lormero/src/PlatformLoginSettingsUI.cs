/*
 * Each time the object is enabled, sets the login row's icon to the Google Play sprite and its
 * label to the localized Google Play Games name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlatformLoginSettingsUI : MonoBehaviour
{
    [SerializeField] private Image platformIcon = default;
    [SerializeField] private TextMeshProUGUI platformName = default;
    [SerializeField] private Sprite googlePlayIcon = default;
    [SerializeField] private Sprite gameCenterIcon = default;

    private void OnEnable()
    {
        this.platformIcon.sprite = this.googlePlayIcon;
        this.platformName.text = I2.Loc.ScriptLocalization.Generic.generic_google_play_games;
    }
}
