using UnityEngine;

/// <summary>
/// Full-screen waiting indicator shown while a purchase is being processed.
/// </summary>
public class IAPWaitingFeedbackUI : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
