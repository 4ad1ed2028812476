/*
 * Holds the state of the companion's speech bubble for the view layer. Show translates the title
 * and speech terms and splits them into pages. It then moves to the first page not marked as
 * skipped and raises OnShow and OnSpeechUpdate. EvaluateNextDialogue turns pages the same way.
 * Moving past the last page, or past only skipped pages, calls Hide, which raises OnEarlyDismiss
 * and then OnDismiss.
 */
using System;
using System.Linq;

public class TutorialCompanionModel : IDisposable
{
    private const string PAGE_BREAK = "\f";
    private const string ESCAPED_PAGE_BREAK = "\\f";
    /// <summary>
    /// Pages split on a real form-feed character or on the two-character text backslash-f inside
    /// translations.
    /// </summary>
    private static readonly string[] PageBreakSeparator = {PAGE_BREAK, ESCAPED_PAGE_BREAK};
    private readonly ILocalizationProvider localizationProvider;

    public event System.Action OnDispose;
    public event Action<CompanionType, CompanionAnchor> OnShow;
    public event Action<CompanionSpeech> OnSpeechUpdate;
    public event TutorialCompanionDismissHandler OnEarlyDismiss;
    public event Action OnDismiss;
    public bool Showing { get; private set; }
    public int CurrentSpeechIndex { get; private set; }

    private bool hasTitle;
    private string[] titles;
    private string[] speeches;
    private CompanionSpeechSettings settings;

    public TutorialCompanionModel(ILocalizationProvider localizationProvider)
    {
        this.localizationProvider = localizationProvider;
    }

    public void Show(CompanionType type, CompanionAnchor anchor, string titleTerm, string speechTerm,
        CompanionSpeechSettings settings)
    {
        Showing = true;
        hasTitle = string.IsNullOrEmpty(titleTerm) == false;
        this.settings = settings;
        titles = null;
        if (hasTitle)
        {
            var titleText = localizationProvider.GetTranslation(titleTerm);
            // RemoveEmptyEntries drops empty pages, so a text that ends with a break does not
            // produce a blank last page.
            titles = titleText.Split(PageBreakSeparator, StringSplitOptions.RemoveEmptyEntries);
        }

        var speechText = localizationProvider.GetTranslation(speechTerm);
        speeches = speechText.Split(PageBreakSeparator, StringSplitOptions.RemoveEmptyEntries);

        // Starting at -1 lets the first call move to page 0.
        CurrentSpeechIndex = -1;
        // A speech with no pages, or with every page skipped, hides at once, and OnShow is never
        // raised.
        if (InternalEvaluateNextDialogue())
        {
            OnShow?.Invoke(type, anchor);
            RaiseOnDialogueUpdate();
        }
    }

    public void Hide(bool instantHide)
    {
        Showing = false;
        OnEarlyDismiss?.Invoke(instantHide);
        OnDismiss?.Invoke();
    }

    public void EvaluateNextDialogue()
    {
        if (InternalEvaluateNextDialogue())
        {
            RaiseOnDialogueUpdate();
        }
    }

    private bool InternalEvaluateNextDialogue()
    {
        // Example: with 2 pages, index 1 reaches the limit 1, so the model hides instead of moving
        // on. With 0 pages the limit is -1, so the start value -1 already hides.
        if (CurrentSpeechIndex >= speeches.Length - 1)
        {
            Hide(false);
            return false;
        }

        CurrentSpeechIndex++;
        // A page is shown unless DialogSkips marks its index true. Indexes past the end of
        // DialogSkips count as shown. Example: skips [true, false] on 2 pages: index 0 is skipped
        // by recursion and index 1 is shown.
        return settings?.DialogSkips == null || settings.DialogSkips.ElementAtOrDefault(CurrentSpeechIndex) == false ||
               InternalEvaluateNextDialogue();
    }

    private void RaiseOnDialogueUpdate()
    {
        OnSpeechUpdate?.Invoke(new CompanionSpeech(titles?.ElementAtOrLast(CurrentSpeechIndex),
            speeches[CurrentSpeechIndex]));
    }

    public void Dispose()
    {
        OnDispose?.Invoke();
    }
}
