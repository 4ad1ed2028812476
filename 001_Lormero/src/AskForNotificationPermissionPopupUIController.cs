/*
 * Shows a notification-permission popup whenever the model raises OnPermissionPopupRequested. It
 * picks the first-prompt or generic texts and hides the reject button for single-option popups.
 * The view is lazy: its listeners are attached in the constructor only if the view already exists,
 * otherwise on the first Enable, which then syncs and opens it. Accept asks the model for
 * permission and closes the popup, reject only closes it, and closing plays the UI sound. Dispose
 * detaches view listeners only when the view was created.
 */
using System;

public class AskForNotificationPermissionPopupUIController : IDisposable
{
    private readonly NotificationPermissionModel model = null;
    private readonly Lazy<AskForNotificationPermissionPopupUIView> view = null;
    private readonly ISoundEffectsModel audioModel = null;

    private readonly LocalizedText firstTitle = new LocalizedText("Main/ios_notification_popup_title");
    private readonly LocalizedText firstDescription = new LocalizedText("Main/ios_notification_popup_description");

    private readonly LocalizedText genericTitle = new LocalizedText("Generic/generic_ios_notification_popup_title");
    private readonly LocalizedText genericDescription = new LocalizedText("Generic/generic_ios_notification_popup_description");

    public AskForNotificationPermissionPopupUIController(NotificationPermissionModel model, Lazy<AskForNotificationPermissionPopupUIView> view, ISoundEffectsModel audioModel)
    {
        this.model = model;
        this.view = view;
        this.audioModel = audioModel;

        // A view created elsewhere gets its listeners now, because InitializeView returns early
        // once IsValueCreated is true and would never attach them.
        if (view.IsValueCreated)
        {
            SetupView();
        }

        model.OnPermissionPopupRequested += Enable;
    }

    private void HandleAcceptClick()
    {
        model.AskForPermission();
        view.Value.Close();
    }

    private void HandleRejectClick()
    {
        view.Value.Close();
    }

    private void Enable()
    {
        // InitializeView must run first: SyncView and Open read view.Value, which would create the
        // view and make InitializeView skip listener setup.
        InitializeView();
        SyncView();
        view.Value.Open();

        audioModel.PlayEntityUI();
    }

    private void Disable()
    {
        audioModel.PlayEntityUI();
    }

    private void SyncView()
    {
        // One flag, IsFirstNotificationPrompt, chooses both title and description, so the Main
        // pair and the Generic pair are never mixed.
        view.Value.SetTitle(model.IsFirstNotificationPrompt ? firstTitle : genericTitle);
        view.Value.SetDescription(model.IsFirstNotificationPrompt ? firstDescription : genericDescription);
        // With SingleOptionPopup true the reject button is hidden, leaving accept as the only
        // choice.
        view.Value.SetRejectButtonActive(!model.SingleOptionPopup);
    }

    private void InitializeView()
    {
        // Checked so listeners are attached once per view instance; attaching twice would run each
        // handler twice per click.
        if (view.IsValueCreated)
        {
            return;
        }

        SetupView();
    }

    #region MVC Event Handling

    private void SetupView()
    {
        AddViewListeners();
    }

    private void AddViewListeners()
    {
        view.Value.OnAcceptClick += HandleAcceptClick;
        view.Value.OnRejectClick += HandleRejectClick;
        view.Value.OnClose += Disable;
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnAcceptClick -= HandleAcceptClick;
            view.Value.OnRejectClick -= HandleRejectClick;
            view.Value.OnClose -= Disable;
        }
    }
    #endregion

    public void Dispose()
    {
        RemoveViewListeners();
    }
}
