/*
 * Drives the tutorial companion speech bubble for the model. It shows one of three lazily created
 * views according to the companion type and types out each speech one character at a time. A click
 * either finishes the current text or asks the model for the next dialogue. Click listeners are
 * attached once per view: in the constructor for views that already exist, or on first use through
 * InitializeUI. When the model is disposed, the views that were created are detached and
 * destroyed.
 */
using System.Collections;
using UnityEngine;

public class TutorialCompanionController
{
    private const float INITIAL_DELAY = 0.5f;
    private const float DEFAULT_CLICK_DELAY = 1.25f;

    private readonly TutorialCompanionModel model;
    private readonly ILazy<TutorialCompanionBigUIView> viewBig;
    private readonly ILazy<TutorialCompanionSmallUIView> viewSmall;
    private readonly ILazy<TutorialCompanionSmallCustomUIView> viewCustom;
    private readonly ISoundEffectsModel sfxModel;
    private readonly UniqueCoroutine typewriterCoroutine = new UniqueCoroutine();
    /// <summary>
    /// About one sixtieth of a second per character, so a 30-character body takes at least half a
    /// second to type, plus the initial delay on the first speech.
    /// </summary>
    private readonly WaitForSeconds typewriterDelay = new WaitForSeconds(0.016666668f);
    private readonly WaitForSeconds initialDelay = new WaitForSeconds(INITIAL_DELAY);
    
    private float showTime;
    private float clickDelay;
    private BaseTutorialCompanionUIView activeView;

    public TutorialCompanionController(TutorialCompanionModel model, ISoundEffectsModel sfxModel, ILazy<TutorialCompanionBigUIView> viewBig, ILazy<TutorialCompanionSmallUIView> viewSmall, ILazy<TutorialCompanionSmallCustomUIView> viewCustom)
    {
        this.model = model;
        this.sfxModel = sfxModel;
        this.viewBig = viewBig;
        this.viewSmall = viewSmall;
        this.viewCustom = viewCustom;
        
        if(viewBig.IsValueCreated)
        {
            AddViewListeners(viewBig.Value);
        }

        if(viewSmall.IsValueCreated)
        {
            AddViewListeners(viewSmall.Value);
        }

        if(viewCustom.IsValueCreated)
        {
            AddViewListeners(viewCustom.Value);
        }
        
        model.OnShow += OnShow;
        model.OnEarlyDismiss += OnDismiss;
        model.OnSpeechUpdate += OnSpeechUpdate;
        model.OnDispose += OnModelDisposed;
    }

    /// <summary>
    /// Only a view not yet created gets its click listener here; reading Value creates it.
    /// </summary>
    private void InitializeUI(ILazy<BaseTutorialCompanionUIView> lazyUI)
    {
        if (lazyUI.IsValueCreated)
        {
            return;
        }
        AddViewListeners(lazyUI.Value);
    }

    private void AddViewListeners(BaseTutorialCompanionUIView view)
    {
        view.OnClick += OnViewClick;
    }
    
    private void RemoveViewListeners(BaseTutorialCompanionUIView view)
    {
        view.OnClick -= OnViewClick;
    }
    
    private void OnShow(CompanionType type, CompanionAnchor anchor)
    {
        // Together, showTime and clickDelay block clicks for 1.25 seconds after a companion
        // appears.
        showTime = Time.time;
        clickDelay = DEFAULT_CLICK_DELAY;

        switch (type)
        {
            case CompanionType.Big:
            {
                InitializeUI(viewBig);
                activeView = viewBig.Value;
                typewriterCoroutine.Setup(activeView);
                activeView.Show(anchor);
                break;
            }
            case CompanionType.Small:
            {
                InitializeUI(viewSmall);
                activeView = viewSmall.Value;
                typewriterCoroutine.Setup(activeView);
                activeView.Show(anchor);
                break;
            }
            case CompanionType.SmallCustom:
            {
                InitializeUI(viewCustom);
                activeView = viewCustom.Value;
                typewriterCoroutine.Setup(activeView);
                // Both custom types share one view and differ only in the angry flag.
                viewCustom.Value.Show(anchor, angry: false);
                break;
            }
            case CompanionType.SmallCustomAngry:
            {
                InitializeUI(viewCustom);
                activeView = viewCustom.Value;
                typewriterCoroutine.Setup(activeView);
                viewCustom.Value.Show(anchor, angry: true);
                break;
            }
        }
        
        sfxModel.PlayWoosh();
    }
    
    private void OnViewClick()
    {
        // Clicks within clickDelay of showTime are dropped. Only OnShow changes showTime, so once
        // clickDelay is 0, every later click passes.
        if(Time.time - showTime <= clickDelay)
        {
            return;
        }
        
        sfxModel.PlayShortButtonClick();

        // A click during typing completes the text at once and shows the end indicator instead of
        // advancing. The next click advances once it falls outside the 1.25 second window counted
        // from showTime.
        if (typewriterCoroutine.IsRunning)
        {
            typewriterCoroutine.Stop();
            activeView.SetDialogueEndIndicatorActive(true);
            activeView.MaxVisibleCharacters = activeView.BodyText.Length;
            clickDelay = DEFAULT_CLICK_DELAY;
            return;
        }

        // A zero delay lets later clicks through at once while the dialogue advances.
        clickDelay = 0;
        model.EvaluateNextDialogue();
    }

    private void OnSpeechUpdate(CompanionSpeech speech)
    {
        activeView.UpdateSpeech(speech);
        typewriterCoroutine.Start(TypewriterRoutine(speech.Body.Length));
    }

    private void OnDismiss(bool instantDismiss)
    {
        // A dismiss that comes before any show has no view and is ignored.
        if (activeView == null)
        {
            return;
        }
        activeView.Dismiss(instantDismiss);
    }
    
    private IEnumerator TypewriterRoutine(int textLength)
    {
        activeView.SetDialogueEndIndicatorActive(false);
        activeView.MaxVisibleCharacters = 0;
        
        // Only the first speech, at index 0, waits INITIAL_DELAY before typing starts.
        if(model.CurrentSpeechIndex == 0)
        {
            yield return initialDelay;
        }

        // Reveals characters 1 through textLength, so an empty body goes straight to the end
        // indicator.
        for (int i = 1; i <= textLength; i++)
        {
            activeView.MaxVisibleCharacters = i;
            yield return typewriterDelay;
        }
        
        activeView.SetDialogueEndIndicatorActive(true);
    }

    private void OnModelDisposed()
    {
        // Only views that were created are touched, so disposal never forces a lazy view into
        // existence.
        if(viewBig.IsValueCreated)
        {
            RemoveViewListeners(viewBig.Value);
            Object.Destroy(viewBig.Value.gameObject);
        }

        if(viewSmall.IsValueCreated)
        {
            RemoveViewListeners(viewSmall.Value);
            Object.Destroy(viewSmall.Value.gameObject);
        }

        if(viewCustom.IsValueCreated)
        {
            RemoveViewListeners(viewCustom.Value);
            Object.Destroy(viewCustom.Value.gameObject);
        }
    }
}
