/*
 * Shows one element per active epic upgrade from a reusable pool. Initialize first grows the pool
 * to the model count, then sets up, rewires and shows the leading elements, hides the rest, and
 * relays their clicks as OnUpgradeClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EpicUpgradeUIView : MonoBehaviour
{
	[SerializeField] private EpicUpgradeUIElement epicUpgradePrefab;
	[SerializeField] private Transform activeUpgradesContainer;

	public event Action<int> OnUpgradeClick;
	public List<EpicUpgradeUIElement> UpgradeUIs { get; private set; }

	public void Initialize(IReadOnlyList<EpicUpgradeViewModel> activeUpgrades)
	{
		CreateMissingInstances(activeUpgrades);
		UpdateInstances(activeUpgrades);
	}

	public void Open()
	{
		this.SetActive(true);
	}

	public void Close()
	{
		this.SetActive(false);
	}

	private void CreateMissingInstances(IReadOnlyList<EpicUpgradeViewModel> activeUpgrades)
	{
		if(UpgradeUIs == null)
		{
			UpgradeUIs = new List<EpicUpgradeUIElement>(activeUpgrades.Count);
		}

		// The pool only grows: with 5 elements and 3 models delta is -2, nothing is created, and
		// elements 3 and 4 are later hidden.
		int delta = activeUpgrades.Count - UpgradeUIs.Count;

		for(int i = 0; i < delta; i++)
		{
			UpgradeUIs.Add(Instantiate(epicUpgradePrefab, activeUpgradesContainer));
		}
	}

	private void UpdateInstances(IReadOnlyList<EpicUpgradeViewModel> activeUpgrades)
	{
		int upgradesCount = activeUpgrades.Count;

		for(int i = 0; i < UpgradeUIs.Count; i++)
		{
			EpicUpgradeViewModel model = null;

			if(i < upgradesCount)
			{
				model = activeUpgrades[i];
			}

			var upgrade = UpgradeUIs[i];

			// Unsubscribing first stops repeated Initialize calls from attaching the handler twice
			// to a reused element.
			upgrade.OnClick -= RaiseUpgradeClick;

			if(i < upgradesCount)
			{
				upgrade.Setup(model);
				upgrade.OnClick += RaiseUpgradeClick;
			}

			upgrade.SetActive(i < upgradesCount);
		}
	}

	private void RaiseUpgradeClick(int id)
	{
		OnUpgradeClick(id);
	}
}
