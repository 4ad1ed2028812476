/*
 * Opens a quit confirmation popup when the model requests it, and plays a UI sound on open and on
 * close. Accept closes the popup and then asks the model to quit, while reject only closes it. The
 * view's listeners are attached once: in the constructor if the view already exists, otherwise on
 * the first open, when it is created.
 */
using System;

public class CloseGamePopupUIController : IDisposable
{
    private readonly CloseGameModel model;
    private readonly Lazy<CloseGamePopupUIView> view;
    private readonly ISoundEffectsModel sfxModel;

    public CloseGamePopupUIController(CloseGameModel model, Lazy<CloseGamePopupUIView> view, ISoundEffectsModel sfxModel)
    {
        this.model = model;
        this.view = view;
        this.sfxModel = sfxModel;

        // A view created before this controller would make InitializeView skip setup, so its
        // listeners are attached here instead.
        if (view.IsValueCreated)
        {
            SetupView();
        }

        model.OnPopupOpenRequested += Enable;
    }

    private void Enable()
    {
        InitializeView();

        view.Value.Open();
        sfxModel.PlayEntityUI();
    }

    private void Disable()
    {
        sfxModel.PlayEntityUI();
    }

    private void InitializeView()
    {
        if (view.IsValueCreated)
        {
            return;
        }

        SetupView();
    }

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

    private void HandleAcceptClick()
    {
        // Closing comes before quitting, so the close sound is triggered through Disable before
        // the model quits.
        view.Value.Close();
        model.QuitGame();
    }

    private void HandleRejectClick()
    {
        view.Value.Close();
    }

    public void Dispose()
    {
        RemoveViewListeners();
    }
}
