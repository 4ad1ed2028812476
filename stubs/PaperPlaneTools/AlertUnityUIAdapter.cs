// Stands in for PaperPlaneTools' Unity UI alert adapter: Show logs the alert and keeps it in Shown.
using System;
using UnityEngine;

namespace PaperPlaneTools
{
    public class AlertUnityUIAdapter : MonoBehaviour
    {
        private Action onDismiss;

        public Alert Shown { get; private set; }

        public void SetOnDismiss(Action action) => onDismiss = action;

        public void Show(Alert alert)
        {
            Shown = alert;
            Debug.Log($"Alert: {alert.Title} - {alert.Message}");
        }

        public void Dismiss()
        {
            Shown = null;
            onDismiss?.Invoke();
        }

        public void HandleEvent(string name, string value) { }
    }
}
