/*
 * Close-game popup that relays its accept and reject buttons' delayed clicks as OnAcceptClick and
 * OnRejectClick, which need a subscriber before any click.
 */
using System;
using UnityEngine;

public class CloseGamePopupUIView : OverlayedCloseableUI
{
	[SerializeField] private ButtonBehaviourUI acceptButton;
	[SerializeField] private ButtonBehaviourUI rejectButton;

	public event Action OnAcceptClick;
	public event Action OnRejectClick;

	protected override void Awake()
	{
		acceptButton.OnDelayedClick.AddListener(RaiseOnAcceptClick);
		rejectButton.OnDelayedClick.AddListener(RaiseOnRejectClick);
	}

	private void RaiseOnAcceptClick()
	{
		OnAcceptClick();
	}

	private void RaiseOnRejectClick()
	{
		OnRejectClick();
	}
}
