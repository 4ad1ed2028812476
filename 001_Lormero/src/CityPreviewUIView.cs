/*
 * Fills a city preview screen from map visual data and a list of unlockable entities, and reports
 * when the player asks to buy the shown map. Setup copies each entity into the entry view at the
 * same index. It then sets the title, description, image, title color and price, and records the
 * map id last. The buy button's delayed click sends whichever id Setup stored most recently.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CityPreviewUIView : CloseableUI
{
	[SerializeField] private CityPreviewEntryUIView[] entries;
	[SerializeField] private TextMeshProUGUI title;
	[SerializeField] private TextMeshProUGUI description;
	[SerializeField] private Image          titleBackground;
	[SerializeField] private Image mapImage;
	[SerializeField] private CurrencyButtonUI currencyButtonUI;

	public MapId ActiveMapId { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		currencyButtonUI.OnDelayedClick.AddListener(delegate
		{
			// ActiveMapId is read when the click happens, so a click before any Setup sends the
			// default MapId.
			OnBuyClick.Invoke(ActiveMapId);
		});
	}

	public void Setup(MapVisualData mapVisualData, UnlockableEntityVisualData[] entities)
	{
		// Entries are matched to entities by index, so entities must not outnumber the serialized
		// entries; any extra entries keep what they showed before.
		for (int i = 0; i < entities.Length; i++)
		{
			CityPreviewEntryUIView cityPreviewEntryUIView = entries[i];
			UnlockableEntityVisualData unlockableEntityVisualData = entities[i];
			cityPreviewEntryUIView.SetIconBackgroundColor(unlockableEntityVisualData.EntityIconBackgroundColor);
			cityPreviewEntryUIView.SetIcon(unlockableEntityVisualData.EntityIcon);
			cityPreviewEntryUIView.SetAttractionTitle(unlockableEntityVisualData.EntityName);
			cityPreviewEntryUIView.SetAttractionDescription(unlockableEntityVisualData.EntityDescription);
		}

		title.text            = mapVisualData.MapName;
		description.text      = mapVisualData.MapDescription;
		mapImage.sprite       = mapVisualData.MapFullscreenPreviewImage;
		titleBackground.color = mapVisualData.TitleColor;

		currencyButtonUI.Setup(mapVisualData.UnlockCost.EmojiName, true);
		currencyButtonUI.SetPrice(mapVisualData.UnlockCost);

		ActiveMapId = mapVisualData.Id;
	}

	public void SetCurrencyInteractable(bool interactable)
	{
		currencyButtonUI.Interactable = interactable;
	}

	public event Action<MapId> OnBuyClick;
}
