// Stands in for PaperPlaneTools' Unity UI alert adapter: the MonoBehaviour the game's review popup derives from. Show
// puts an alert's texts on its view and activates it; a button runs its action, then the view hides.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PaperPlaneTools
{
    public class AlertUnityUIAdapter : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI titleText = null;
        [SerializeField] private Button positiveButton = null;
        [SerializeField] private TextMeshProUGUI positiveLabel = null;
        [SerializeField] private Button negativeButton = null;
        [SerializeField] private TextMeshProUGUI negativeLabel = null;

        private Alert alert;

        private void Awake()
        {
            positiveButton.onClick.AddListener(() => Answer(alert.PositiveAction));
            negativeButton.onClick.AddListener(() => Answer(alert.NegativeAction));
        }

        public void Show(Alert alert)
        {
            this.alert = alert;
            titleText.text = alert.Title;
            positiveLabel.text = alert.PositiveLabel;
            negativeLabel.text = alert.NegativeLabel;
            gameObject.SetActive(true);
        }

        private void Answer(Action action)
        {
            action?.Invoke();
            gameObject.SetActive(false);
        }
    }
}
