/*
 * Activates its own object and opens a shared detailed confirmation popup. The confirm button is
 * routed to the caller's action only when the cost can be spent; otherwise confirming just closes
 * the popup.
 */
using System;
using UnityEngine;

public class DetailedConfirmationPopupUI : MonoBehaviour
{
	[SerializeField]
	private DetailedConfirmationPopup confirmationPopup;

	private AbsoluteCurrency currentCost;

	public void Setup(string elementName, Action onConfirm, AbsoluteCurrency confirmCost)
	{
		currentCost = confirmCost;
		base.gameObject.SetActive(value: true);
		Action confirmCallback = (confirmCost.CanSpend() ? onConfirm : new Action(ShowNoMoney));
		confirmationPopup.Open();
		confirmationPopup.Setup(elementName, confirmCallback, confirmCost);
	}

	private void ShowNoMoney()
	{
		confirmationPopup.Close();
	}
}
