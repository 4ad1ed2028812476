using System;
using TMPro;
using UnityEngine;

/// <summary>
/// One language button of the language list, marked when its language is the active one.
/// </summary>
public class LanguageSelectionEntryUI : MonoBehaviour
{
    [SerializeField] private ButtonBehaviourUI button;
    [SerializeField] private TextMeshProUGUI languageText;
    [SerializeField] private GameObject activeMark;

    private string languageCode;

    public event Action OnClick;

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void Setup(string languageCode, string languageName)
    {
        this.languageCode = languageCode;
        languageText.text = languageName;
    }

    public void SetActiveLanguage(string activeLanguageCode)
    {
        activeMark.SetActive(languageCode == activeLanguageCode);
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
