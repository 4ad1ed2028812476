/*
 * Scene root for one map that exposes its serialized parts to the rest of the game and tracks when
 * their meshes are ready. Initialize subscribes to mesh changes on the entrance, each attraction
 * and each attraction's line. Every change re-checks all of them. Once all report a mesh, the
 * handlers are removed, Initialized becomes true and OnInitializationComplete fires. If every mesh
 * is already present before Initialize, nothing fires until some mesh changes again.
 */
using System;
using System.Linq;
using UnityEngine;

public class MapView : MonoBehaviour, ICoroutineRunner
{
    [SerializeField] private MapId mapId;
    [SerializeField] private MapAttractionView[] attractions;
    [SerializeField] private MapEntranceView entrance;
    [SerializeField] private ManagementCenterView managementCenter;
    [SerializeField] private CameraBoundsManager cameraBounds;
    [SerializeField] private TimedGeneratorView[] timedGenerators;
    [SerializeField] private Transform groundContainer;
    [SerializeField] private GuestSpawningPointParentView guestSpawnPointsParent;
    [SerializeField] private MapExitParentView mapExitsParent;
    [SerializeField] private GuestsTransportStopView extraGuestsTransportStop;
    [SerializeField] private InvestorRewardsView investorRewardsView;
    public MapId MapId => mapId;
    public MapAttractionView[] Attractions => attractions;
    public MapEntranceView Entrance => entrance;
    public ManagementCenterView ManagementCenter => managementCenter;
    public CameraBoundsManager CameraBounds => cameraBounds;
    public TimedGeneratorView[] TimedGenerators => timedGenerators;
    public Transform GroundContainer => groundContainer;
    public Transform[] GuestSpawnPoints => guestSpawnPointsParent.GuestSpawnPoints;
    public MapExitView[] MapExits => mapExitsParent.MapExits;
    public GuestsTransportStopView ExtraGuestsTransportStop => extraGuestsTransportStop;
    public InvestorRewardsView InvestorRewardsView => investorRewardsView;

    public bool Initialized { get; private set; }

    public event Action OnInitializationComplete;
    public event Action OnDestroyed;

    public void Initialize()
    {
        foreach (var attraction in attractions)
        {
            attraction.OnMeshChanged += TryCompleteInitialization;
            attraction.LineView.OnMeshChanged += TryCompleteInitialization;
        }
        entrance.OnMeshChanged += TryCompleteInitialization;
    }

    private void TryCompleteInitialization()
    {
        // Any missing mesh leaves the subscriptions in place so that a later change can retry.
        if(!entrance.HasMesh)
            return;

        if(attractions.Any(x => !x.HasMesh) || attractions.Any(x => !x.LineView.HasMesh))
            return;

        // Each handler added by Initialize is removed before the event is raised.
        entrance.OnMeshChanged -= TryCompleteInitialization;
        foreach (var attraction in attractions)
        {
            attraction.OnMeshChanged -= TryCompleteInitialization;
            attraction.LineView.OnMeshChanged -= TryCompleteInitialization;
        }
        Initialized = true;
        OnInitializationComplete?.Invoke();
    }

    private void OnDestroy() => OnDestroyed?.Invoke();
}
