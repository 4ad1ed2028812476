/*
 * Popup view for a repeating offer whose main button is an ad button. Accept clicks pass through a
 * click cooldown, set an accepted flag and raise OnOfferAccept. Closing the popup raises
 * OnOfferDismiss only when no accept happened since the last close. The SetAs... methods switch
 * the ad button between free, available and unavailable states; the free and unavailable ones also
 * write ApplicationSession.IsShowAdRewards, which subclasses read after closing. Subclasses react
 * to the secondary button by overriding OnSecondaryButtonClick.
 */
using System;
using TMPro;
using UnityEngine;

public class AdPlacementCyclicOfferPopupUIView :
OverlayedCloseableUI, IBaseCyclicOfferPopupUIView
{
	[SerializeField] protected AdButtonUI acceptButton;
	[SerializeField] protected ButtonBehaviourUI secondaryButton;

	[SerializeField] private TextMeshProUGUI title;
	[SerializeField] private TextMeshProUGUI description;
	[SerializeField] private TextMeshProUGUI reward;

	/// <summary>
	/// Shared by every accept click; with the cooldown enabled, a repeat click inside its window is
	/// ignored.
	/// </summary>
	private readonly ClickCooldownController clickCooldown = new ClickCooldownController();
	/// <summary>
	/// Set on accept and read in OnClosed to decide whether the close counts as a dismissal.
	/// </summary>
	private bool accepted;
	private float timeToNextClick;

	public event Action OnOfferAccept;

	public event Action OnOfferDismiss;

	public bool EnableClickCooldown
	{
		get => clickCooldown.EnableClickCooldown;
		set => clickCooldown.EnableClickCooldown = value;
	}

	/// <summary>
	/// Overlay taps do not close this popup; subclasses may override this.
	/// </summary>
	protected override bool EnableOverlayClose => false;

	protected override void Awake()
	{
		base.Awake();
		CloseEverythingOnTop = false;
		acceptButton.Button.OnDelayedClick.AddListener(HandleAcceptClick);
		// The secondary button may be left unassigned, in which case the null-conditional skips
		// adding the listener.
		secondaryButton?.OnDelayedClick.AddListener(OnSecondaryButtonClick);
		acceptButton.Setup();
	}

	public void SetRewardText(string text)
	{
		reward.text = text;
	}

	public void SetTitle(string text)
	{
		title.text = text;
	}

	public void SetDescription(string text)
	{
		description.text = text;
	}

	public virtual void SetAsFreeReward()
	{
		acceptButton.SetFreeState();
		// AutoUpdate is off in the free state and on in the default state, where EvaluateState
		// follows at once.
		acceptButton.AutoUpdate = false;
		Debug.Log("dbg-----SetAsFreeReward------------");
		ApplicationSession.IsShowAdRewards = true;
	}

	public virtual void SetAsDefaultReward()
	{
		acceptButton.SetAvailableState();
		acceptButton.AutoUpdate = true;
		acceptButton.EvaluateState();
		Debug.Log("dbg-----SetAsDefaultReward------------");
	}

	public void SetAsUnavailable()
	{
		acceptButton.SetUnavailableState();
		ApplicationSession.IsShowAdRewards = false;
        Debug.Log("dbg-----SetAsUnavailable------------");
	}

	public void OverrideAdButtonFreeText(string freeText)
	{
		acceptButton.OverrideFreeText = freeText;
		Debug.Log("dbg-----OverrideAdButtonFreeText------------"+freeText);
    }

	private void HandleAcceptClick()
	{
		// Returns early while the previous accepted click's cooldown is still running, so a double
		// tap raises OnOfferAccept once.
		if (!clickCooldown.HandleClick())
		{
			return;
		}

		accepted = true;
		OnOfferAccept.Invoke();
		
		Debug.Log("dbg-----AdPlacementCyclicOfferPopupUIView---HandleAcceptClick---------");
	}

	protected virtual void OnSecondaryButtonClick()
	{
	}

	protected override void OnClosed()
	{
		if (!accepted)
		{
			OnOfferDismiss?.Invoke();
		}

		base.OnClosed();
		// Cleared after the base close so the next showing starts as not accepted.
		accepted = false;
		Debug.Log("dbg-----AdPlacementCyclicOfferPopupUIView---OnClosed---------");
	}


	public void Dispose()
	{
		Destroy(gameObject);
	}
}
