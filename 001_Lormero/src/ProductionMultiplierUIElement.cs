/*
 * Row element for the production multiplier that fills a description label, a max-time label, a
 * text fill bar and a DynamicCostUIView. Its click events and Interactable pass straight through
 * to the cost view, so subscribers are stored on that view. The SetAs... methods switch the cost
 * view's ad button between free, available and unavailable states, like the popup methods but
 * without touching ApplicationSession.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ProductionMultiplierUIElement : MonoBehaviour, ICoroutineRunner, IInteractable
	{
		[SerializeField] private TextMeshProUGUI descriptionText;
		[SerializeField] private TextMeshProUGUI maxTimeText;
		[SerializeField] private TextContinuousFillBarUI fillBar;
		[SerializeField] private DynamicCostUIView costUIView;


		public event Action OnAdButtonClick
		{
			add => costUIView.OnAdButtonClick += value;
			remove => costUIView.OnAdButtonClick -= value;
		}

		public event Action OnCurrencyButtonClick
		{
			add => costUIView.OnCurrencyButtonClick += value;
			remove => costUIView.OnCurrencyButtonClick -= value;
		}

		public bool Interactable
		{
			get => costUIView.Interactable;
			set => costUIView.Interactable = value;
		}

		public void Setup(DynamicCostType costType, string earningsDescription, string maxBoostTime,
			AbsoluteCurrency currencyCost, bool noAds)
		{
			descriptionText.text = earningsDescription;
			maxTimeText.text = maxBoostTime;
			costUIView.Setup(costType, currencyCost, noAds);
		}

		public void UpdateFillbar(string currentBoostTime, float boostCompletePercentage)
		{
			// The fill is set first, and the bar's text is then overridden with the caller's
			// formatted current boost time.
			fillBar.UpdateSlider(boostCompletePercentage);
			fillBar.OverrideText(currentBoostTime);
		}

		public virtual void SetAsFreeReward()
		{
			costUIView.AdButton.SetFreeState();
			costUIView.AdButton.AutoUpdate = false;
		}

		public virtual void SetAsDefaultReward()
		{
			// Unlike the popup's version, no EvaluateState call follows turning AutoUpdate back
			// on.
			costUIView.AdButton.SetAvailableState();
			costUIView.AdButton.AutoUpdate = true;
		}

		public void SetAsUnavailable()
		{
			costUIView.AdButton.SetUnavailableState();
		}

		public void OverrideAdButtonFreeText(string freeText)
		{
			costUIView.AdButton.OverrideFreeText = freeText;
		}
	}
