/*
 * Controls the epic upgrade confirmation popup. Setup fills it from one upgrade view model and
 * remembers that upgrade. Enable attaches the confirm listener and opens the popup with a sound,
 * and Disable detaches the listener and closes it with a sound. Confirming raises
 * OnConfirmationClick with the id of the last upgrade passed to Setup.
 */
using System;

public class EpicUpgradesConfirmationUIController : IDisposable
{
    private readonly Lazy<EpicUpgradeConfirmationUI> view;
    private readonly ISoundEffectsModel sfxModel;

    private EpicUpgradeViewModel upgrade;

    public event Action<int> OnConfirmationClick;

    public EpicUpgradesConfirmationUIController(ISoundEffectsModel audioModel, Lazy<EpicUpgradeConfirmationUI> view)
    {
        this.view = view;
        sfxModel = audioModel;
    }

    public void Setup(EpicUpgradeViewModel upgrade)
    {
        this.upgrade = upgrade;
        view.Value.Setup(upgrade.Title, upgrade.Description, upgrade.Icon, upgrade.NextUpgradeCost);
    }

    public void Enable()
    {
        AddViewListeners();

        sfxModel.PlayEntityUI();
        view.Value.Open();
    }

    public void Disable()
    {
        RemoveViewListeners();

        sfxModel.PlayEntityUI();
        view.Value.Close();
    }

    private void HandleConfirmationClick()
    {
        // The id comes from the last Setup call, so Setup must run before the user can confirm.
        OnConfirmationClick?.Invoke(upgrade.Id);
    }

    private void AddViewListeners()
    {
        // Removing first keeps a single confirm handler across repeated Enable calls.
        RemoveViewListeners();

        view.Value.OnConfirm += HandleConfirmationClick;
    }

    private void RemoveViewListeners()
    {
        // Skipped when the popup was never created, so Dispose does not create it.
        if (view.IsValueCreated)
        {
            view.Value.OnConfirm -= HandleConfirmationClick;
        }
    }

    public void Dispose()
    {
        RemoveViewListeners();
    }
}
