/*
 * Shows one earned item in an animated popup. Show fills the texts and image, activates the
 * object, plays the Show animation and then raises OnAnimationComplete. The close button plays
 * Hide only when CanClose is true; it raises OnClose first and deactivates the object at the end.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EarnedItemView : MonoBehaviour, IEarnedItemView, ICoroutineRunner
{
    [SerializeField] private TextMeshProUGUI title = null;
    [SerializeField] private TextMeshProUGUI description = null;
    [SerializeField] private Animator animator = null;
    [SerializeField] private Image image = null;
    [SerializeField] private Image overlay = null;
    [SerializeField] private Button closeButton = null;
    [SerializeField] private Image background = null;

    private readonly UniqueCoroutine animationRoutine = new UniqueCoroutine();
	private bool isAnimating;

	public event Action OnAnimationComplete;
	public event Action OnClose;

	public bool CanClose { get; set; }

	private void Awake()
	{
		closeButton.onClick.AddListener(AnimateClose);
		animationRoutine.Setup(this);
	}

	private void OnEnable()
	{
		// Deactivating the object stops its coroutines, so the open routine may never finish;
		// allowing close here keeps the popup dismissable.
		if (isAnimating)
			CanClose = true;
	}

	public virtual void Show(IEarnableItem earnable)
	{
		title.text = earnable.Title;
		description.text = earnable.Description;
		image.sprite = earnable.Sprite;
		overlay.SetActive(true);

		StopAllCoroutines();
		gameObject.SetActive(true);
		animationRoutine.Start(OpenRoutine());

		isAnimating = true;
	}

	protected void SetBackgroundColor(Color color)
	{
		background.color = color;
	}

    private IEnumerator OpenRoutine()
    {
        yield return animator.PlayAndAndWait("Show");

		OnAnimationComplete();
    }

    private void AnimateClose()
    {
        if (!CanClose) return;

        animationRoutine.Start(CloseRoutine());
    }

    private IEnumerator CloseRoutine()
    {
        overlay.SetActive(false);
        // Raised before Hide plays, so listeners can show the next item while this one is still
        // hiding.
        OnClose();
        yield return animator.PlayAndAndWait("Hide");
        gameObject.SetActive(false);
        isAnimating = false;
	}
}
