/*
 * Decides where one guest walks next and by which navmesh path: the entrance on spawn, attractions
 * while tickets remain, random roaming points, or a map exit. Every decision ends in
 * SetDestination, which sets Destination and PathToDestination together. Once the guest arrives,
 * the caller passes the interaction result to OnDestinationReached, which picks the next target
 * and then raises OnPathUpdate. SetEntity must run before Initialize or any path query, since they
 * read the entity's position. With dispersion on, long walks are cut at a random point a few
 * seconds along the route and marked partial, and ContinuePartialPath then plans a fresh leg
 * toward Destination.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

namespace Guests.AI
{
    public class MapCycleBehaviour : IAIBehaviour
    {
        public event Action OnPathUpdate;

        public IGuestInteractable Destination { get; private set; }
        public GuestPath PathToDestination { get; private set; }

        public IReadOnlyAIData Data => data;

        /// <summary>
        /// Half-width, in world units, of the square on x and z from which GetRandomPosCloseTo
        /// draws an offset.
        /// </summary>
        private const float DISPERSION_RADIUS = 15f;
        /// <summary>
        /// Bounds of the random walking time, in seconds, after which CalculateDispersionPath cuts
        /// a path short.
        /// </summary>
        private const float DISPERSION_TRIGGER_SECONDS_MIN = 5f;
        private const float DISPERSION_TRIGGER_SECONDS_MAX = 8f;

        private readonly INavMesh navMesh;
        private readonly INavMeshPath path;
        private readonly IRandomProvider randomProvider;
        /// <summary>
        /// One corner array reused by every CalculatePath call, so computing a path allocates no
        /// new corner array.
        /// </summary>
        private readonly Vector3[] pathBuffer = new Vector3[32];
        private readonly WeightedAttractionPicker attractionPicker;

        private readonly AIData data;
        private readonly MapEntities entities;
        private readonly EntranceGuestInteractionManager entrance;
        private readonly IGuestSettings settings;
        private readonly Bounds groundBounds;
        /// <summary>
        /// Half the horizontal diagonal of the ground, used as the search distance in
        /// SamplePosition; a ground of 100 by 60 on x and z gives about 116.6 / 2 ≈ 58.3.
        /// </summary>
        private readonly float mapRadius;
        private IMoveableEntity self;
        /// <summary>
        /// Switched off only by the Tutorial start state, so tutorial guests follow whole paths
        /// without being cut short.
        /// </summary>
        private bool dispersionEnabled = true;

        public MapCycleBehaviour(MapEntities entities, Bounds groundBounds, IGuestSettings settings, INavMesh navMesh, INavMeshPath path,
            IRandomProvider randomProvider)
        {
            this.entities = entities;
            // The cast throws InvalidCastException if the entrance uses another manager type, so
            // construction fails at once.
            entrance = (EntranceGuestInteractionManager)entities.Entrance.GuestInteractionManager;
            this.settings = settings;
            data = new AIData(settings);
            this.navMesh = navMesh;
            this.path = path;
            this.randomProvider = randomProvider;

            // Height is zeroed so both the stored bounds and mapRadius describe only the x-z
            // footprint.
            var ySizeNull = groundBounds.size;
            ySizeNull.y = 0;
            
            mapRadius = ySizeNull.magnitude / 2;
            this.groundBounds = new Bounds(groundBounds.center, ySizeNull);
            attractionPicker = new WeightedAttractionPicker(entities, settings);
        }

        /// <summary>
        /// Must be called before Initialize and before the methods that plan from the guest's own
        /// position.
        /// </summary>
        public void SetEntity(IMoveableEntity entity)
        {
            self = entity;
        }

        /// <summary>
        /// Picks the first target from how the guest was spawned. Tutorial disables dispersion and
        /// then enters like Entrance. The spawned-in-place states roll a random ticket count first.
        /// QueueAttraction only rolls tickets and sets no destination, and QueueEntrance changes
        /// nothing.
        /// </summary>
        public void Initialize(GuestInitializeState state)
        {
            switch (state)
            {
                case GuestInitializeState.Tutorial:
                    dispersionEnabled = false;
                    EnterMap();
                    break;
                case GuestInitializeState.Entrance:
                    EnterMap();
                    break;
                case GuestInitializeState.EntranceExpress:
                    EnterMapExpress();
                    break;
                case GuestInitializeState.Attraction:
                    SetRandomAvailableTicketsCount();
                    Advance();
                    break;
                case GuestInitializeState.RandomLocation:
                    SetRandomAvailableTicketsCount();
                    RandomStartingBehaviour();
                    break;
                case GuestInitializeState.QueueAttraction:
                    SetRandomAvailableTicketsCount();
                    break;
                case GuestInitializeState.QueueEntrance:
                    break;
            }
        }

        private void SetRandomAvailableTicketsCount()
        {
            data.AvailableTickets = randomProvider.Range(0, data.MaxAvailableTickets + 1);
        }

        /// <summary>
        /// Full-queue and reverse-entrance results send the guest to a nearby waiting point instead
        /// of spending a ticket. Every other result, including a Roam arrival, goes through
        /// Advance. OnPathUpdate is raised only after the new destination is set, so listeners read
        /// the new path.
        /// </summary>
        public void OnDestinationReached(GuestInteractionResult result)
        {
            switch (result)
            {
                case GuestInteractionResult.QueueFullMovement:
                case GuestInteractionResult.ReverseEntranceMovement:
                    OnQueueFull();
                    break;
                default:
                    Advance();
                    break;
            }

            OnPathUpdate?.Invoke();
        }

        /// <summary>
        /// Expects Destination to be set already. If it no longer accepts guests, the guest roams;
        /// otherwise a new dispersion leg is planned from the current position to the sampled
        /// interaction point.
        /// </summary>
        public void ContinuePartialPath()
        {
            if (!Destination.IsAvailableToEnter)
            {
                Debug.LogWarning("Path invalid! Roaming... ");
                Roam();
                return;
            }
            
            SetDestination(CalculateDispersionPath(self.Position, SamplePosition(Destination.InteractionPosition)), Destination);
        }

        private void OnQueueFull()
        {
            // The real destination is saved so the dummy can put it back on arrival; the dummy's
            // Roam result then lets Advance choose the next attraction or leave.
            var previousDestination = Destination;
            // The waiting point lies within 15 units on x and z of the guest, snapped to the
            // navmesh.
            var dummy = new DummyInteractable(GetRandomPosCloseTo(self.Position), () =>
            {
                Destination = previousDestination;

                return GuestInteractionResult.Roam;
            });

            SetDestination(CalculateDispersionPath(self.Position, dummy.InteractionPosition), dummy);
        }

        public GuestPath GetPathTo(Vector3 position)
        {
            return CalculatePath(self.Position, position);
        }

        /// <summary>
        /// Draws x and z inside the flattened ground bounds at their center height, then snaps the
        /// point to the navmesh.
        /// </summary>
        public Vector3 GetRandomMapPosition()
        {
            var pos = new Vector3(randomProvider.Range(groundBounds.min.x, groundBounds.max.x),
                groundBounds.center.y,
                randomProvider.Range(groundBounds.min.z, groundBounds.max.z));
            return SamplePosition(pos);
        }

        public Vector3 GetValidPosition(Vector3 position)
        {
            return SamplePosition(position);
        }

        /// <summary>
        /// Releases the current entrance booking before EnterMap books the guest again.
        /// </summary>
        public void RetryEnterMap()
        {
            entrance.UnbookEntity(self);
            EnterMap();
        }

        #region Map logic

        private void EnterMap()
        {
            entrance.BookEntity(self);
            SetDestination(CalculatePath(self.Position, entrance.GetInteractionPosition(self)), entrance);
        }

        private void EnterMapExpress()
        {
            entrance.BookExpressEntity(self);
            SetDestination(CalculatePath(self.Position, entrance.GetExpressInteractionPosition()), entrance);
        }

        private void RandomStartingBehaviour()
        {
            if (randomProvider.Value < 0.2f)
            {
                Roam();
                return;
            }

            Advance();
        }

        /// <summary>
        /// The guest leaves when no tickets remain or when UnbookEntity reports true; because of
        /// the ||, UnbookEntity runs only while tickets remain. A ticket is spent before the pick,
        /// and the current Destination is handed to the picker. With no attraction found, the guest
        /// roams while its remaining tickets still exceed MinTicketsToGiveUp. With that setting at
        /// 2, 4 tickets become 3 and it roams, while 3 tickets become 2 and it leaves.
        /// </summary>
        private void Advance()
        {
            if (data.AvailableTickets == 0 || entrance.UnbookEntity(self))
            {
                LeaveMap();
                return;
            }

            data.AvailableTickets--;

            if (attractionPicker.TryGetAttraction(out var destination, Destination))
            {
                MoveToAttraction(destination);
                return;
            }

            if (data.AvailableTickets > settings.MinTicketsToGiveUp)
            {
                Roam();
                return;
            }

            LeaveMap();
        }

        private void Roam()
        {
            var targetPos = GetRandomMapPosition();
            // Arriving here returns Roam, which OnDestinationReached sends to Advance, so each
            // roam also spends a ticket.
            var dummy = new DummyInteractable(SamplePosition(targetPos), () => { return GuestInteractionResult.Roam; });

            SetDestination(CalculateDispersionPath(self.Position, SamplePosition(dummy.InteractionPosition)), dummy);
        }

        /// <summary>
        /// With a destination already set, the first leg goes only to a random nearby point. That
        /// leg is marked PathPartial while Destination already names the attraction, so a later
        /// ContinuePartialPath heads for it. A guest with no destination yet gets a dispersion path
        /// straight toward the attraction.
        /// </summary>
        private void MoveToAttraction(IGuestInteractable destination)
        {
            if (Destination != null)
            {
                var randomRoamingPosition = GetRandomPosCloseTo(self.Position);
                SetDestination(CalculatePath(self.Position, randomRoamingPosition, NavMeshPathStatus.PathPartial), destination);
            }
            else
            {
                SetDestination(CalculateDispersionPath(self.Position, SamplePosition(destination.InteractionPosition)), destination);
            }
        }

        private void LeaveMap()
        {
            var exit = entities.MapExits.Random();
            // The exit's interaction position is used without sampling, unlike attraction and
            // roaming targets.
            SetDestination(CalculateDispersionPath(self.Position, exit.InteractionPosition), exit);
        }

        #endregion

        #region Helpers

        private void SetDestination(GuestPath path, IGuestInteractable destination)
        {
            Destination = destination;
            PathToDestination = path;
        }

        /// <summary>
        /// Returns the full path unless dispersion is on and the route is long enough to be cut.
        /// The cut length is MoveSpeed times 5 to 8 random seconds, and the loop adds up squared
        /// segment lengths and compares them with that length squared. Example: speed 2 and 6
        /// seconds give 12, so 144; segments of 5, 10 and 5 add up to 25, 125, then 150. On the
        /// third segment the point then sits 5 − √6 ≈ 2.55 along it. That point is moved within 15
        /// units, and a new path to it is returned marked partial.
        /// </summary>
        private GuestPath CalculateDispersionPath(Vector3 from, Vector3 to)
        {
            var path = CalculatePath(from, to);

            if (dispersionEnabled)
            {
                // we take this as a time limit for how long the ai will run towards the destination
                var randomSeconds = randomProvider.Range(DISPERSION_TRIGGER_SECONDS_MIN, DISPERSION_TRIGGER_SECONDS_MAX);
                var distance = settings.MoveSpeed * randomSeconds;
                var distanceSqr = distance * distance;
                var accumulatedDistance = 0f;

                // Calculate accumulated distance for each piece of the path
                for (int i = 1; i < path.Length; i++)
                {
                    var previousPosition = path[i - 1];
                    var currentPosition = path[i];

                    var sqrDist = (previousPosition - currentPosition).sqrMagnitude;
                    accumulatedDistance += sqrDist;

                    // "move" through it until we have covered the required distance
                    if (accumulatedDistance >= distanceSqr)
                    {
                        var differenceFromLimit = Mathf.Sqrt(sqrDist) - Mathf.Sqrt(accumulatedDistance - distanceSqr);
                        var dispersionPosEnd = Vector3.MoveTowards(previousPosition, currentPosition, differenceFromLimit);
                        dispersionPosEnd = GetRandomPosCloseTo(dispersionPosEnd);

                        path = CalculatePath(from, dispersionPosEnd, NavMeshPathStatus.PathPartial);
                        break;
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// A failed calculation is logged and drawn, but a path is still returned with the navmesh
        /// status. An override replaces any status except PathInvalid, so an invalid path is never
        /// reported as partial.
        /// </summary>
        private GuestPath CalculatePath(Vector3 from, Vector3 to, NavMeshPathStatus? overrideStatus = null)
        {
            var pathStatus = navMesh.CalculatePath(from, to, navMesh.AllAreas, path);

            if (!pathStatus)
            {
                Debug.LogError($"Nav mesh path {path.Status}. To={to}, From={self.Position}");
                DebugExtension.DebugPoint(to, Color.red, 4, 4, false);
            }

            var statusToUse = path.Status;
            if (overrideStatus.HasValue && statusToUse != NavMeshPathStatus.PathInvalid)
            {
                statusToUse = overrideStatus.Value;
            }

            return new GuestPath(pathBuffer, path.GetCornersNonAlloc(pathBuffer), statusToUse);
        }

        private Vector3 GetRandomPosCloseTo(Vector3 pos)
        {
            return SamplePosition(pos + new Vector3(randomProvider.Range(-DISPERSION_RADIUS, DISPERSION_RADIUS), 0,
                randomProvider.Range(-DISPERSION_RADIUS, DISPERSION_RADIUS)));
        }

        /// <summary>
        /// On failure it logs and draws a marker but still returns hit.position as the failed
        /// sample left it.
        /// </summary>
        private Vector3 SamplePosition(Vector3 position)
        {
            var sampleStatus = navMesh.SamplePosition(position, out var hit, mapRadius, navMesh.AllAreas);

            if (!sampleStatus)
            {
                Debug.LogError($"Failed to sample position {position}");
                DebugExtension.DebugPoint(position, Color.black, 20, 4, true);
            }

            return hit.position;
        }

        #endregion

        /// <summary>
        /// Ad-hoc target for roaming and waiting. It has a fixed position, is always open to enter
        /// and ignores interaction subscribers, and Interact returns whatever the callback given at
        /// construction returns.
        /// </summary>
        public readonly struct DummyInteractable : IGuestInteractable
        {
            public event Action<IGuestInteractable, GuestInteractionResult> OnGuestInteracted
            {
                add { }
                remove { }
            }

            private readonly Vector3 interactionPosition;
            private readonly Func<GuestInteractionResult> onInteract;

            public Vector3 InteractionPosition => interactionPosition;
            public Vector3 FirstQueueSlotPosition => Vector3.zero;
            public bool IsAvailableToEnter => true;

            public DummyInteractable(Vector3 interactionPosition, Func<GuestInteractionResult> result)
            {
                this.interactionPosition = interactionPosition;
                onInteract = result;
            }

            public GuestInteractionResult Interact(IGuestModel guest)
            {
                return onInteract.Invoke();
            }
        }
    }
}
