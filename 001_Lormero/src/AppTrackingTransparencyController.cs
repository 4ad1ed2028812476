/*
 * Shows a pre-permission popup whenever the model raises OnPopupShow, wires the popup's click and
 * close events back to this controller, and hands a click off to the model's system permission
 * request. The view is lazy. It is built and hooked on its first use in Enable unless it already
 * existed when the controller was made. Enable assembles the popup text from localized parts,
 * activates the view and plays a UI sound. Dispose unhooks the model and, if the view was ever
 * created, the view.
 */
using System;

public class AppTrackingTransparencyController : IDisposable
{
    private readonly AppTrackingTransparencyModel model;
    private readonly Lazy<AppTrackingTransparencyView> view;
    private readonly ISoundEffectsModel audioModel;
    
    private readonly LocalizedText gameNameText = new LocalizedText("Main/game_name");
    private readonly LocalizedText firstPartText = new LocalizedText("Generic/ad_tracking_popup_description_1");
    private readonly LocalizedText secondPartText = new LocalizedText("Generic/ad_tracking_popup_description_6");
    private readonly LocalizedText thirdPartText = new LocalizedText("Generic/ad_tracking_popup_description_7");
    private readonly LocalizedText fourthPartText = new LocalizedText("Generic/ad_tracking_popup_description_9");

    public AppTrackingTransparencyController(
        AppTrackingTransparencyModel model, 
        Lazy<AppTrackingTransparencyView> view,
        ISoundEffectsModel audioModel
        )
    {
        this.model = model;
        this.view = view;
        this.audioModel = audioModel;
        
        // If the lazy view was already built before this controller existed, its events must be
        // hooked here, because InitializeView skips setup whenever IsValueCreated is true.
        if (view.IsValueCreated)
        {
            SetupView();
        }
        
        AddListeners();
    }
    
    public void Enable()
    {
        // Must run before the view.Value reads below. Those reads would create the view without
        // listeners, and InitializeView would then see it as created and never hook it. On later
        // calls it returns at once, so listeners are never added twice.
        InitializeView();
        
        SyncView();
        
        view.Value.SetActive(true);
        
        audioModel.PlayEntityUI();
    }
    
    public void Disable()
    {
        audioModel.PlayEntityUI();
    }

    private void HandleClick()
    {
        model.ForceAskForPermission();
        view.Value.Close();
    }

    private void SyncView()
    {
        // The first localized part is used as a format string with the game name as its argument,
        // and each part is separated from the next by one blank line.
        view.Value.SetText(
            string.Format(firstPartText, gameNameText) +
            Environment.NewLine +
            Environment.NewLine +
            secondPartText +
            Environment.NewLine +
            Environment.NewLine +
            thirdPartText +
            Environment.NewLine +
            Environment.NewLine +
            fourthPartText
        );
    }

    private void SetupView()
    {
        AddViewListeners();
    }

    private void AddListeners()
    {
        model.OnPopupShow += Enable;
    }
    
    private void RemoveListeners()
    {
        model.OnPopupShow -= Enable;
    }

    private void InitializeView()
    {
        if (view.IsValueCreated)
        {
            return;
        }
        
        SetupView();
    }
    
    private void AddViewListeners()
    {
        view.Value.OnClick += HandleClick;
        view.Value.OnClose += Disable;
    }
    
    private void RemoveViewListeners()
    {
        // The guard avoids creating the view only to unsubscribe from it.
        if (view.IsValueCreated)
        {
            view.Value.OnClick -= HandleClick;
            view.Value.OnClose -= Disable;
        }
    }

    public void Dispose()
    {
        RemoveViewListeners();
        RemoveListeners();
    }
}
