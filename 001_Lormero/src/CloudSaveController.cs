/*
 * Resolves a conflict between a cloud save and the local save. A popup comparing both saves opens
 * when the model reports a conflict, or when popup display is re-enabled while a conflict is
 * pending. The popup cannot be closed until a choice is made. Picking one side opens a
 * confirmation, and confirming either applies or discards the cloud save through the model. It
 * then closes both popups and makes the main one closable again. Nothing opens while the model's
 * CanShowPopup is false.
 */
using System;
using System.Linq;
using Lormero.Ads.Utils;

public class CloudSaveController : IDisposable
{
    private readonly CloudSaveModel model;
    private readonly Lazy<CloudSaveUIView> view;
    private readonly Lazy<CloudSaveConfirmationUIView> confirmationView;

    private readonly LocalizedText ReplaceCloudText = new LocalizedText("Generic/generic_save_replace_cloud");
    private readonly LocalizedText ReplaceLocalText = new LocalizedText("Generic/generic_save_replace_local");

    public CloudSaveController(
        CloudSaveModel model,
        Lazy<CloudSaveUIView> view,
        Lazy<CloudSaveConfirmationUIView> confirmationView)
    {
        this.model = model;
        this.view = view;
        this.confirmationView = confirmationView;

        model.OnCloudSaveConflict += HandleCloudSaveConflict;
        model.OnPopupExhibitionEnabled += HandlePopupExhibitionEnabled;
    }

    private void HandlePopupExhibitionEnabled(bool active)
    {
        if (!active)
        {
            return;
        }

        if (!model.HasPendingConflict)
        {
            return;
        }

        HandleCloudSaveConflict(model.PendingSave);
    }

    private void HandleCloudSaveConflict(GameSaveFile save)
    {
        if (!model.CanShowPopup)
        {
            return;
        }

        // CanShowPopup is checked when the event arrives, but creating and filling the view is
        // queued to run later through MainThread.Schedule.
        MainThread.Schedule(() =>
        {
            InitializeView();

            // The comparison popup stays open until a choice is confirmed; CloseAllUIs sets this
            // back to true.
            view.Value.CanClose = false;
            SetupViewInfo(view.Value.CloudSaveInfo, save);
            SetupViewInfo(view.Value.LocalSaveInfo, Persistence.GameSaveFile);
            view.Value.Open();
        });
    }

    private void InitializeView()
    {
        if (view.IsValueCreated)
        {
            return;
        }

        view.Value.CloudSaveInfo.OnClick += HandleCloudButtonClick;
        view.Value.LocalSaveInfo.OnClick += HandleLocalButtonClick;
    }

    private void SetupViewInfo(CloudSaveInfoUIView info, GameSaveFile save)
    {
        // A save without metadata shows the current time instead of a stored update time.
        var date = save.Metadata?.UpdatedTimeUtc ?? DateTime.UtcNow;
        info.SetDate(date.ToLocalTime());

        // MaxBy chooses the wallet with the highest key, not the highest balance, and that key is
        // cast to MapId for display; for wallets keyed 1 and 3, wallet 3 is shown.
        var biggestWallet = save.Model.PlayerModel.SoftCurrencyWallets.MaxBy(x => x.Key);
        info.SetCurrency(new CurrencyInfo(biggestWallet.Value.Current, CurrencyType.Soft, (MapId)biggestWallet.Key));
        info.SetUnlockedCityCount(save.Model.GameContextsData.Count);
        // Counts attractions with an income level above zero across all contexts; levels 0, 2 and
        // 5 count as 2.
        info.SetTotalAttractionsCount(save.Model.GameContextsData.Values.SelectMany(x => x.Attractions).Count(x => x.IncomeLevel > 0));
    }

    private void HandleLocalButtonClick()
    {
        // Keeping the local save asks whether to replace the cloud copy; cancelling only closes
        // the confirmation.
        confirmationView.Value.Setup((string)ReplaceCloudText, ApplyLocalSave, () => confirmationView.Value.Close());
        confirmationView.Value.Open();
    }

    private void HandleCloudButtonClick()
    {
        confirmationView.Value.Setup((string)ReplaceLocalText, ApplyCloudSave, () => confirmationView.Value.Close());
        confirmationView.Value.Open();
    }

    private void ApplyCloudSave()
    {
        model.ApplyCloudSave();
        CloseAllUIs();
    }

    private void ApplyLocalSave()
    {
        model.DiscardCloudSave();
        CloseAllUIs();
    }

    private void CloseAllUIs()
    {
        confirmationView.Value.Close();

        view.Value.CanClose = true;
        view.Value.Close();
    }

    public void Dispose()
    {
        model.OnCloudSaveConflict -= HandleCloudSaveConflict;
        model.OnPopupExhibitionEnabled -= HandlePopupExhibitionEnabled;
    }
}
