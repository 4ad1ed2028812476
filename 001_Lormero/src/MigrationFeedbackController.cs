/*
 * Shows a series of speech texts from the model, one at a time. If the idle reward UI is open,
 * Initialize waits for it to close first. Each confirm click closes the current text and asks the
 * model for the next one. The series stops when GetSpeechTerm returns false. The view is created
 * lazily and cannot be closed until confirm is pressed.
 */
using System;

public class MigrationFeedbackController
{
    private readonly MigrationFeedbackModel model;
    private readonly Lazy<MigrationFeedbackView> view;
    private readonly IdleRewardUIController IdleRewardUIController;

    public MigrationFeedbackController(MigrationFeedbackModel model, Lazy<MigrationFeedbackView> view, IdleRewardUIController idleRewardUIView)
    {
        this.model = model;
        this.view = view;
        IdleRewardUIController = idleRewardUIView;
    }

    public void Initialize()
    {
        if (IdleRewardUIController.IsOpen)
        {
            // Subscribes and stops here; the handler unsubscribes itself before showing text.
            IdleRewardUIController.OnViewClosed += OnIdleRewardUIViewClose;
            return;
        }

        ShowNextSpeech();
    }

    private void InitializeView()
    {
        if (view.IsValueCreated) return;

        view.Value.OnConfirmButtonClick += OnConfirmButtonClick;
        // Set once, when the view is first created.
        view.Value.CloseEverythingOnTop = false;
    }

    private void ShowNextSpeech()
    {
        var canShow = model.GetSpeechTerm(out var speech);

        // No speech to present, return
        if (!canShow) return;

        InitializeView();
        // Blocks closing until the confirm button is pressed.
        view.Value.CanClose = false;
        view.Value.SetText(new LocalizedText(speech));
        view.Value.SetActive(true);
    }

    private void OnIdleRewardUIViewClose()
    {
        IdleRewardUIController.OnViewClosed -= OnIdleRewardUIViewClose;
        ShowNextSpeech();
    }

    private void OnConfirmButtonClick()
    {
        // CanClose must be true before Close, or the view stays open.
        view.Value.CanClose = true;
        view.Value.Close();
        ShowNextSpeech();
    }
}
