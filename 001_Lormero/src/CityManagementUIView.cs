/*
 * Drives the city selection screen. Setup grows a pool of row views up to the number of maps and
 * then sets up each row from the map at the same index. The clicks from the rows and from the
 * preview are forwarded as map id events for another class to handle. The preview's buy click
 * raises the same event as a row's unlocked map click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// City selection screen: one row per city, the preview of a city and the overall count of stadiums
/// built. Rows are made once and set up again on each Setup.
/// </summary>
public class CityManagementUIView : BaseFullscreenUI, ICoroutineRunner
{
    [SerializeField] private CitySelectionElementUI cityPrefab;
    [SerializeField] private Transform citiesContainer;
    [SerializeField] private ScrollRect scrollRect;
    [SerializeField] private TextContinuousFillBarUI totalProgression;
    [SerializeField] private CityPreviewUIView cityPreviewUI;

    public event Action<MapId> OnAvailableMapClick;
    public event Action<MapId> OnUnlockedMapClick;
    public event Action<MapId> OnMapPreviewClick;

    public CityPreviewUIView CityPreviewUI => cityPreviewUI;
    public List<CitySelectionElementUI> CityUIs { get; } = new List<CitySelectionElementUI>();

    protected override void Awake()
    {
        base.Awake();
        cityPreviewUI.OnBuyClick += RaiseUnlockedMapClick;
    }

    public void Setup(MapVisualData[] maps)
    {
        // Rows are only ever added, starting at the current count, so each row subscribes to its
        // events once and repeated Setup calls reuse the existing rows.
        for (int i = CityUIs.Count; i < maps.Length; i++)
        {
            CitySelectionElementUI cityUI = Instantiate(cityPrefab, citiesContainer);
            cityUI.OnAvailableMapClick += RaiseAvailableMapClick;
            cityUI.OnUnlockedMapClick += RaiseUnlockedMapClick;
            cityUI.OnMapPreviewClick += RaiseMapPreviewClick;
            CityUIs.Add(cityUI);
        }

        // Row i always shows maps[i], and each row's GameObject is renamed after that map's id.
        for (int i = 0; i < maps.Length; i++)
        {
            CityUIs[i].name = maps[i].Id.ToString();
            CityUIs[i].Setup(maps[i]);
        }
    }

    public void SetTotalProgression(int attractionsBuilt, int totalAttractions) => totalProgression.UpdateSlider(attractionsBuilt, totalAttractions);

    /// <summary>
    /// In a vertical ScrollRect, 1 is the top, so the list starts again from its first row.
    /// </summary>
    public void ResetScroll() => scrollRect.verticalNormalizedPosition = 1f;

    private void RaiseAvailableMapClick(MapId id) => OnAvailableMapClick?.Invoke(id);
    private void RaiseUnlockedMapClick(MapId id) => OnUnlockedMapClick?.Invoke(id);
    private void RaiseMapPreviewClick(MapId id) => OnMapPreviewClick?.Invoke(id);
}
