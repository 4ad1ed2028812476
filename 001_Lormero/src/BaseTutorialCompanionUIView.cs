/*
 * Drives a companion speech bubble: Show plays the enter animation, UpdateSpeech sets its text,
 * and Dismiss hides it either at once or after the exit animation. A click on the optional next
 * button is raised through OnClick. MaxVisibleCharacters caps how much of the body text is drawn.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Companion speech bubble. Subclasses may point body, animator and nextButton at another bubble
/// before Show.
/// </summary>
public abstract class BaseTutorialCompanionUIView : MonoBehaviour, ICoroutineRunner
{
    private const string SHOW_ANIMATION = "Enter";
    private const string DISMISS_ANIMATION = "Exit";

    [SerializeField] protected TextMeshProUGUI body;
    [SerializeField] protected Animator animator;
    [SerializeField] protected Button nextButton;
    [SerializeField] private GameObject dialogueEndIndicator;

    public event Action OnClick;

    public string BodyText => body.text;

    /// <summary>
    /// Limits how many characters of the body text are drawn without changing the text itself.
    /// </summary>
    public int MaxVisibleCharacters
    {
        get => body.maxVisibleCharacters;
        set => body.maxVisibleCharacters = value;
    }

    protected virtual void Awake()
    {
        // The next button is optional; bubbles without one never raise OnClick from a button.
        if (nextButton != null)
        {
            nextButton.onClick.AddListener(RaiseOnClick);
        }
    }

    public virtual void Show(CompanionAnchor anchor)
    {
        // Stopping coroutines cancels a pending dismiss, so the bubble just shown is not hidden by
        // it.
        StopAllCoroutines();
        gameObject.SetActive(true);
        // Show switches the animator back on, because a finished dismiss leaves it disabled.
        animator.enabled = true;
        animator.Play(SHOW_ANIMATION);
    }

    public virtual void UpdateSpeech(CompanionSpeech speech)
    {
        body.text = speech.Body;
    }

    public void SetDialogueEndIndicatorActive(bool active)
    {
        dialogueEndIndicator.SetActive(active);
    }

    /// <summary>
    /// An instant dismiss hides the bubble at once; otherwise it plays out before hiding.
    /// </summary>
    public void Dismiss(bool instant)
    {
        // An inactive object cannot start a coroutine, so a hidden bubble is turned off directly.
        if (instant || !gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            return;
        }

        StartCoroutine(DismissRoutine());
    }

    private IEnumerator DismissRoutine()
    {
        // Hiding waits for the whole exit animation.
        yield return animator.PlayAndDisable(DISMISS_ANIMATION);
        gameObject.SetActive(false);
    }

    protected void RaiseOnClick()
    {
        OnClick?.Invoke();
    }
}
