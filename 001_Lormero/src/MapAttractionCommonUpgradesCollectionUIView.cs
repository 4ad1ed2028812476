/*
 * Common-upgrades tab of the attraction screen. It holds the current attraction's upgrade view,
 * the attraction name and a cyclic selector over the available attractions. Initialize must run
 * first, because SetAttraction reads mapSettings. SetAttraction stores the id the selector reads
 * back, updates the name and colors, and re-evaluates the selector. Selector changes are only
 * re-raised as OnAttractionChanged, so the shown attraction changes once a listener calls
 * SetAttraction.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MapAttractionCommonUpgradesCollectionUIView : MonoBehaviour, IAttractionTabView
{
    public MapAttractionCommonUpgradesUIView CurrentAttractionView => currentAttractionView;

    public AttractionTabId Id => AttractionTabId.CommonUpgrades;

    public event AttractionChangedHandler OnAttractionChanged;

    [SerializeField] private TextMeshProUGUI currentAttractionName;
    [SerializeField] private MapAttractionCommonUpgradesUIView currentAttractionView;
    [SerializeField] private AttractionSelectionUI selectionUI;
    [SerializeField] private Transform happyParticlesPivot;

    public AttractionSelectionUI SelectionUI => selectionUI;

    private WorkstationId selectedAttraction;
    private IMapSettings mapSettings;

    public void Initialize(IReadOnlyList<WorkstationId> availableAttractions,  
        IMapSettings mapSettings)
    {
        this.mapSettings = mapSettings;
        
        // The particle pivot is handed to the child view here, since that view only exposes it as
        // a settable property.
        currentAttractionView.HappyParticlesPivot = happyParticlesPivot;

        // The selector reads the current attraction through this closure, so it always sees the
        // latest id given to SetAttraction.
        selectionUI.Initialize(availableAttractions, () => selectedAttraction);

        AddListeners();
    }

    public void SetColor(FullscreenUIColors color)
    {
        // Selection colors come from the shared database entry for the given color id.
        var colorDatabase = ResourcesDatabase<FullscreenUIColorDatabase>.Instance;
        var colorEntry = colorDatabase.GetById(color);

        selectionUI.SetColors(colorEntry.UnlockedSelection,colorEntry.LockedSelection);
    }

    public void Open()
    {
        this.SetActive(true);
    }

    public void Close()
    {
        this.SetActive(false);
    }

    private void AddListeners()
    {
        // Removing the handler first keeps repeated Initialize calls from subscribing it twice.
        RemoveListeners();
        
        selectionUI.OnTargetChanged += RaiseAttractionChanged;
    }

    private void RemoveListeners()
    {
        selectionUI.OnTargetChanged -= RaiseAttractionChanged;
    }

    public void SetAttraction(WorkstationId selectedAttraction)
    {
        this.selectedAttraction = selectedAttraction;
        currentAttractionName.text = selectedAttraction.ToLocalizedString(mapSettings.MapId);
        // The color is looked up per attraction from the map settings, so switching attraction
        // recolors the selector.
        SetColor(mapSettings.AttractionColors.GetById(selectedAttraction).Color);

        selectionUI.EvaluateState();
    }

    private void RaiseAttractionChanged(WorkstationId selectedAttraction) => OnAttractionChanged?.Invoke(selectedAttraction);
}
