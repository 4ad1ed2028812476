/*
 * Panel showing the current boosted earnings multiplier; it forwards accept-button clicks as
 * OnOfferAccept.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProductionMultiplierOfferUI : MonoBehaviour
{
	[SerializeField] private Button acceptOfferButton;
	[SerializeField] private TextMeshProUGUI earningsMultiplierDescription;
	[SerializeField] private TextMeshProUGUI buyButtonText;

	private readonly LocalizedText descriptionText =
		new LocalizedText("Main/iap_earnings_current_description");

	private readonly LocalizedText buyText =
		new LocalizedText("Main/generic_get_more");

	public event Action OnOfferAccept;

	private void Awake()
	{
		acceptOfferButton.onClick.AddListener(() => {OnOfferAccept.Invoke();});
	}

	public void Setup(float boostedEarningsMultiplier)
	{
		// The multiplier is scaled to a percentage, so 1.5 is passed to the template as 150.
		earningsMultiplierDescription.text = descriptionText.Format(boostedEarningsMultiplier * 100);
		buyButtonText.text = buyText;
	}
}
