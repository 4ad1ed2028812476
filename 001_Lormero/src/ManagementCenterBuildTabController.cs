/*
 * Controls the Build tab of the management center. It shows each unlockable attraction of the
 * current map as locked, built or available, along with its soft-currency cost, and builds one
 * when its element is clicked. SetView must run before Enable, because Enable and every handler
 * read the view. Enable subscribes to build events, wallet changes and view clicks; Disable and
 * Dispose remove those subscriptions. After each build, an analytics level id is chosen from the
 * current map and workstation and then reported.
 */
using System.Linq;
using Lormero;

public class ManagementCenterBuildTabController : IManagementCenterTabController, System.IDisposable
{
	public ManagementCenterTabId Id => ManagementCenterTabId.Build;

	private readonly ManagementCenterModel model;

	private readonly ISoftCurrencyWalletModel wallet;

	private readonly ISoundEffectsModel audioModel;

	/// <summary>
	/// Null until SetView is called; RemoveListeners tolerates null, but Enable does not.
	/// </summary>
	private ManagementCenterBuildTabUIView view;

	public ManagementCenterBuildTabController(ManagementCenterModel model, ISoftCurrencyWalletModel wallet, ISoundEffectsModel audioModel)
	{
		this.model = model;
		this.wallet = wallet;
		this.audioModel = audioModel;
	}

	public void SetView(ManagementCenterBuildTabUIView view)
	{
		this.view = view;
		// The elements are created once from model.UnlockableEntities, and their states are
		// evaluated right away.
		view.Initialize(model.UnlockableEntities.Select((IMapAttractionModel x) => new UnlockableEntityVisualData(x)).ToArray());
		EvaluateUnlockableEntities();
	}

	public void Enable()
	{
		AddListeners();
		EvaluateUnlockableEntities();
		view.ResetScroll();
	}

	public void Disable()
	{
		RemoveListeners();
	}

	private void AddListeners()
	{
		model.OnEntityBuilt += HandleEntityBuilt;
		wallet.OnChange += EvaluateEntityUnlockButtonsInteractability;
		view.OnUnlockableEntityClick += BuildEntity;
	}

	private void RemoveListeners()
	{
		model.OnEntityBuilt -= HandleEntityBuilt;
		wallet.OnChange -= EvaluateEntityUnlockButtonsInteractability;
		if (view != null)
		{
			view.OnUnlockableEntityClick -= BuildEntity;
		}
	}

	private void BuildEntity(WorkstationId id)
	{
		model.BuildEntity(id);
        // Passes the current balance so the buy buttons reflect the spend right after the build.
        EvaluateEntityUnlockButtonsInteractability(wallet.Current);
        // The level id depends on both map and workstation; for example, Map1 with Workstation3
        // gives "8". Workstation1 on any map, or a map outside the switch, leaves "0".
        string lid = "0";
        switch (model.CurrentMap)
        {
            case MapId.Map0:
                    switch (id) {
                    case WorkstationId.Workstation1:
                            break;
                    case WorkstationId.Workstation2:
                        lid = "2";
                        UnityEngine.Debug.Log("dbg----------------------田径完成-------------------");
                        break;
                    case WorkstationId.Workstation3:
                        lid = "3";
                        UnityEngine.Debug.Log("dbg----------------------游泳池完成-------------------");
                        break;
                    case WorkstationId.Workstation4:
                        lid = "4";
                        UnityEngine.Debug.Log("dbg----------------------赛车完成-------------------");
                        break;
                    case WorkstationId.Workstation5:
                        lid = "5";
                        UnityEngine.Debug.Log("dbg----------------------足球完成-------------------");
                        break;
                    }
                break;
            case MapId.Map1:
                switch (id) {
                    case WorkstationId.Workstation1:
                        break;
                    case WorkstationId.Workstation2:
                        lid = "7";
                        UnityEngine.Debug.Log("dbg----------------------沙滩排球完成-------------------");
                        break;
                    case WorkstationId.Workstation3:
                        lid = "8";
                        UnityEngine.Debug.Log("dbg----------------------帆船完成-------------------");
                        break;
                    case WorkstationId.Workstation4:
                        lid = "9";
                        UnityEngine.Debug.Log("dbg----------------------冲浪完成-------------------");
                        break;
                    case WorkstationId.Workstation5:
                        lid = "10";
                        UnityEngine.Debug.Log("dbg----------------------越野赛车完成-------------------");
                        break;
                }
                break;
            case MapId.Map2:
                switch (id) {
                    case WorkstationId.Workstation1:
                        break;
                    case WorkstationId.Workstation2:
                        lid = "12";
                        UnityEngine.Debug.Log("dbg----------------------雪橇完成-------------------");
                        break;
                    case WorkstationId.Workstation3:
                        lid = "13";
                        UnityEngine.Debug.Log("dbg----------------------冰球完成-------------------");
                        break;
                    case WorkstationId.Workstation4:
                        lid = "14";
                        UnityEngine.Debug.Log("dbg----------------------花样滑冰完成-------------------");
                        break;
                    case WorkstationId.Workstation5:
                        lid = "15";
                        UnityEngine.Debug.Log("dbg----------------------打雪仗完成-------------------");
                        break;
                }
                break;
            case MapId.Map3:
                switch (id) {
                    case WorkstationId.Workstation1:
                        break;
                    case WorkstationId.Workstation2:
                        lid = "17";
                        UnityEngine.Debug.Log("dbg----------------------漂流完成-------------------");
                        break;
                    case WorkstationId.Workstation3:
                        lid = "18";
                        UnityEngine.Debug.Log("dbg----------------------滑板完成-------------------");
                        break;
                    case WorkstationId.Workstation4:
                        lid = "19";
                        UnityEngine.Debug.Log("dbg----------------------太空球完成-------------------");
                        break;
                    case WorkstationId.Workstation5:
                        lid = "20";
                        UnityEngine.Debug.Log("dbg----------------------高空跳伞完成-------------------");
                        break;
                }
                break;
            case MapId.Map4:
                switch (id) {
                    case WorkstationId.Workstation1:
                        break;
                    case WorkstationId.Workstation2:
                        lid = "22";
                        UnityEngine.Debug.Log("dbg----------------------棒球完成-------------------");
                        break;
                    case WorkstationId.Workstation3:
                        lid = "23";
                        UnityEngine.Debug.Log("dbg----------------------马术池完成-------------------");
                        break;
                    case WorkstationId.Workstation4:
                        lid = "24";
                        UnityEngine.Debug.Log("dbg----------------------高尔夫完成-------------------");
                        break;
                    case WorkstationId.Workstation5:
                        lid = "25";
                        UnityEngine.Debug.Log("dbg----------------------美式橄榄球完成-------------------");
                        break;
                }
                break;
        }
        // Start and finish are reported back to back with the same id.
        Zaldetro.Analytics.ZaldetroAnalytics.StartLevel(lid);
        Zaldetro.Analytics.ZaldetroAnalytics.FinishLevel(lid);
		
    }

	private void HandleEntityBuilt(WorkstationId id)
	{
		// First throws if no element has the built workstation's id, so every entity the model can
		// build must have an element in this view.
		EvaluateUnlockableEntity(view.UnlockableUIs.First((AttractionUnlockableElementUI x) => x.VisualEntity.Id == id));
		audioModel.PlayStadiumBuilt();
        UnityEngine.Debug.Log("dbg-----HandleEntityBuilt-->WorkstationId:" + id);
    }

	private void EvaluateUnlockableEntities()
	{
		foreach (AttractionUnlockableElementUI unlockableUI in view.UnlockableUIs)
		{
			EvaluateUnlockableEntity(unlockableUI);
		}
	}

	private void EvaluateUnlockableEntity(AttractionUnlockableElementUI unlockableUI)
	{
		IUnlockableEntity entity = unlockableUI.VisualEntity.Entity;
		// The cost is tagged with the current map, so it displays that map's soft currency.
		CurrencyInfo cost = new CurrencyInfo(entity.BuildCost, CurrencyType.Soft, model.CurrentMap);
		// Locked takes precedence over built; only unlocked, unbuilt entities get an affordability
		// check.
		if (entity.IsEntityLocked)
		{
			unlockableUI.SetLockedState(cost);
		}
		else if (entity.IsEntityBuilt)
		{
			unlockableUI.SetBuiltState();
		}
		else
		{
			unlockableUI.SetAvailableState(cost, wallet.CanSpend(cost.Value));
		}
	}

	private void EvaluateEntityUnlockButtonsInteractability(Number current)
	{
		foreach (AttractionUnlockableElementUI unlockableUI in view.UnlockableUIs)
		{
			IUnlockableEntity entity = unlockableUI.VisualEntity.Entity;
			// Locked and built elements keep their interactability untouched.
			if (!entity.IsEntityLocked && !entity.IsEntityBuilt)
			{
				// Equal balance and cost counts as affordable; for example, a balance of 150
				// against a cost of 150 enables the button, and 100 against 150 disables it.
				unlockableUI.Interactable = current >= entity.BuildCost;
			}
		}
	}
	/// <summary>
	/// Unsubscribes exactly as Disable does.
	/// </summary>
	public void Dispose()
	{
		RemoveListeners();
	}
}
