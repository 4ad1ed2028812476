/*
 * Owns the quest window and its single quest tab. The view is lazy: SetupView initializes it,
 * gives the tab its contents and subscribes to tab and close events, either at construction if the
 * view already exists or on the first Enable. The window opens through Enable or the model's
 * interaction event, which selects the quest tab and raises OnOpen. Closing disables the active
 * tab and, if a quest reward was claimed meanwhile, clears that flag and shows an interstitial ad.
 */
using System;
using Zaldetro.Analytics;
using UnityEngine;
public class QuestUIController : INonStackableUI, IDisposable
{
    public event Action<INonStackableUI> OnOpen;

    private IQuestTabUIController activeController;
    
    private readonly QuestTabUIController questsTab;
    private readonly Lazy<QuestUIView> view;
    private readonly ISoundEffectsModel audioModel;
    private readonly QuestManagerModel model;

    public QuestUIController(QuestManagerModel model, Lazy<QuestUIView> view, ISoundEffectsModel audioModel, IEarnItemFeedback itemFeedback)
    {
        this.model = model;
        this.view = view;
        this.audioModel = audioModel;
        questsTab = new QuestTabUIController(model, itemFeedback);


        // Only a view that already exists is set up now, so constructing this controller does not
        // force the view to be created.
        if (view.IsValueCreated)
        {
            SetupView();
        }

        model.OnInteraction += HandleInteraction;
    }

   
    public void Enable()
    {
        InitializeView();
        audioModel.PlayEntityUI();
        HandleTabChanged(QuestTabId.Quests);
        OnOpen?.Invoke(this);
  
    }

    public void Disable()
    {
        activeController?.Disable();
        audioModel.PlayEntityUI();
    }

    void INonStackableUI.Close()
    {
        if (view.IsValueCreated)
        {
            view.Value.Close();
        }
    }

    private void HandleTabChanged(QuestTabId selectedTab)
    {
        // The previous tab is disabled first, so only one tab listens to the model at a time.
        activeController?.Disable();

        switch (selectedTab)
        {
            case QuestTabId.Quests:
            {
                activeController = questsTab;
                break;
            }
        }

        // Quests is the only case; any other id keeps the previous controller and enables it
        // again.
        activeController.Enable();
        view.Value.ResetScroll();
        view.Value.Open(selectedTab);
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
        view.Value.Initialize();
        questsTab.SetView(view.Value.QuestTabContents);
        AddViewListeners();
    }

    private void AddViewListeners()
    {
        
      
        view.Value.OnTabChanged += HandleTabChanged;
        view.Value.OnClose += HandleViewClose;
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
           
            view.Value.OnTabChanged -= HandleTabChanged;
            view.Value.OnClose -= HandleViewClose;
        }
    }

    private void HandleViewClose()
    {
        Disable();
        Debug.Log("kdl---HandleViewClose----");
        if (ApplicationSession.IsPickUpQuestRewards)
        {
            ApplicationSession.IsPickUpQuestRewards = false;
            ApplicationSession.ShowIntersAd(null);
        }
        
    }

    private void HandleInteraction()
    {
        Enable();
        view.Value.Open();
    }

    public void Dispose()
    {
        model.OnInteraction -= HandleInteraction;
      
        if (view.IsValueCreated)
        {
            view.Value.OnClose -= HandleViewClose;
        }

        questsTab.Dispose();
      
        RemoveViewListeners();
    }
}
