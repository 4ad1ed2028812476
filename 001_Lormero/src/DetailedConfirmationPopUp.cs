/*
 * Base for confirmation popups that show an element name and a cost. Subclasses supply Setup, and
 * Awake keeps the object alive after closing so it can be opened again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class DetailedConfirmationPopup : ConfirmationPopup
{
	protected const string YELLOW_TEXT = "<color=#FFF000>{0}</color>";

	[SerializeField]
	protected TextMeshProUGUI elementNameText;

	[SerializeField]
	private Button currencyButton;

	public abstract void Setup(string elementName, System.Action onConfirm, AbsoluteCurrency confirmCost);

	protected override void Awake()
	{
		base.Awake();
		DestroyOnClose = false;
	}

	protected void SetupCurrency(Currency cost)
	{
	}
}
