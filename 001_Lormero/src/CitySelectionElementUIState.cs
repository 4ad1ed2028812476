/*
 * Base for the city entry states: Initialize writes the shared icon, name and description into
 * each state's own serialized fields, and each subclass decides what Interactable controls.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class CitySelectionElementUIState : MonoBehaviour, IInteractable
{
	[SerializeField] protected Image                mapIcon;
	[SerializeField] protected TextMeshProUGUI      mapNameText;
	[SerializeField] protected TextMeshProUGUI      descriptionText;

	public void Initialize(Sprite mapIcon, string mapName, string description)
	{
		this.mapIcon.sprite = mapIcon;
		mapNameText.text    = mapName;
		descriptionText.text = description;
	}

	public abstract bool Interactable { get; set; }
}
