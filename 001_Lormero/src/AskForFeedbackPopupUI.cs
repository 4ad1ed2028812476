/*
 * Feedback prompt that overlay clicks cannot close: the positive button sends feedback and closes,
 * and the negative button only closes.
 */
using UnityEngine;

public class AskForFeedbackPopupUI : OverlayedCloseableUI
{
    [SerializeField] private ButtonBehaviourUI positiveButton = null;
    [SerializeField] private ButtonBehaviourUI negativeButton = null;

    protected override bool EnableOverlayClose => false;

    protected override void Awake()
    {
        base.Awake();
        
        positiveButton.OnDelayedClick.AddListener(SendFeedback);
        negativeButton.OnDelayedClick.AddListener(Close);
    }

    private void OnDisable()
    {
        // Disabling destroys the popup, so each close disposes this instance and showing it again
        // needs a new one.
        Destroy(gameObject);
    }

    private void SendFeedback()
    {
        ApplicationSession.Settings.SendFeedback();
        Close();
    }
}
