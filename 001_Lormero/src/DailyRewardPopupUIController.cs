/*
 * Drives the daily reward popup from model events. A show event fills and opens the view, a hide
 * event closes it, and a purchase plays hard currency particles sized by the reward. The view is
 * created lazily on the first show, and its close, accept and ad-button handlers are attached at
 * that moment. Accept and ad clicks go straight to the model as AcceptOffer and AcceptBonusOffer.
 */
using I2.Loc;
using Lormero.Formatters;

public class DailyRewardPopupUIController
{
    private readonly IDailyRewardModel model;
    private readonly ILazy<DailyRewardPopupUIView> view;
    private readonly LocalizedText getFreeBonusText = new LocalizedText("Main/idle_reward_generic_get");
    private readonly ISoundEffectsModel sfxModel;
    private readonly HardCurrencyParticles hardCurrencyParticles;

    public DailyRewardPopupUIController(
        IDailyRewardModel model, 
        ILazy<DailyRewardPopupUIView> view, 
        ISoundEffectsModel audioModel,
        HardCurrencyParticles hardCurrencyParticles)
    {
        this.model = model;
        this.view = view;
        sfxModel = audioModel;
        this.hardCurrencyParticles = hardCurrencyParticles;

        // InitializeView skips a view that already exists, so in that case handlers must be
        // attached here or they never would be.
        if (view.IsValueCreated)
            AddViewListeners();

        model.OnPopupShow += HandleInteraction;
        model.OnPopupHide += Close;
        model.OnPurchased += ShowParticles;
    }

    public void Enable()
    {
        InitializeView();
        SyncView();
        
        sfxModel.PlayEntityUI();
    }

    public void Disable()
    {
        sfxModel.PlayEntityUI();
    }

    private void Close()
    {
        if (view.IsValueCreated)
            view.Value.Close();
    }

    private void InitializeView()
    {
        // Only the call that first creates the view attaches handlers; AddViewListeners adds
        // without removing, so running it again would double them.
        if (view.IsValueCreated) return;

        AddViewListeners();
    }

    private void SyncView()
    {
        // The reward amount is formatted as a hard currency value.
        string rewardText = 
            new CurrencyInfo(model.Reward, CurrencyType.Hard, MapId.Invalid).ToEmojiString();
        view.Value.SetRewardText(rewardText);

        string buttonText = getFreeBonusText.Format(2f);

        // Three outcomes follow. With ads enabled, a free reward uses the free layout and any
        // other reward uses the default layout. With ads disabled, the default layout is used and
        // the ad button is hidden.
        if (model.AdButtonEnabled)
        {
            if (model.IsFreeReward)
            {
                view.Value.SetAsFreeReward(buttonText);
            }
            else
            {
                view.Value.SetAsDefaultReward(buttonText);
            }
        }
        else
        {
            view.Value.SetAsDefaultReward(buttonText);
            view.Value.SetAdButtonActive(false);
        }
    }

    private void HandleInteraction()
    {
        Enable();
        view.Value.Open();
    }

    private void AddViewListeners()
    {
        view.Value.OnClose += HandleViewClose;
        view.Value.OnAcceptClick += HandleAcceptButtonClick;
        view.Value.OnAdButtonClick += HandleAcceptBonusOfferClick;
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnClose -= HandleViewClose;
            view.Value.OnAcceptClick -= HandleAcceptButtonClick;
            view.Value.OnAdButtonClick -= HandleAcceptBonusOfferClick;
        }
    }

    private void HandleAcceptButtonClick() => model.AcceptOffer("");

    private void HandleAcceptBonusOfferClick() => model.AcceptBonusOffer();
    
    private void HandleViewClose() => Disable();

    /// <summary>
    /// The optional string lets this method subscribe to OnPurchased; the argument is ignored and
    /// the particle amount comes from model.Reward.
    /// </summary>
    private void ShowParticles(string a = null) => hardCurrencyParticles.CreateAndPlay(model.Reward);

    public void Dispose()
    {
        model.OnPopupShow -= HandleInteraction;
        model.OnPopupHide -= Close;
        model.OnPurchased -= ShowParticles;
        RemoveViewListeners();
    }
}
