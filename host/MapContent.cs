using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Lormero.Host
{
    /// <summary>
    /// The content of a Map scene: the root MapView with blank placeholder views, one attraction per
    /// workstation of the map in the balance, the entrance, management centre, spawn points, exits
    /// and a timed generator, laid out on a line; each mesh view evolves through a blank mesh. The map's
    /// prefabs get what their placeholders lack: lines long enough for the longest queue, the screens'
    /// tabs, city rows and city preview entries, buttons wired as in the prefabs, and the guest
    /// reaction sprites.
    /// </summary>
    public static class MapContent
    {
        private const float Spacing = 10f;

        public static MapView Create(MapId id)
        {
            var view = Object.Instantiate(Resources.Load<MapView>("MapView"));
            view.name = "MapView";
            var root = view.transform;
            SceneContent.SetField(view, "mapId", id);

            var workstations = GameSession.Current.Balance.GetMap(id).Workstations
                .Where(x => x.Id != WorkstationId.Entrance).Select(x => x.Id).ToArray();
            var attractions = workstations.Select((workstation, i) =>
            {
                var attraction = Place(Resources.Load<MapAttractionView>("MapAttractionView"), root, workstation.ToString(), (i + 1) * Spacing);
                SceneContent.SetField(attraction, "workstationId", workstation);
                return attraction;
            }).ToArray();
            SceneContent.SetField(view, "attractions", attractions);
            SceneContent.SetField(view.Entrance, "workstationId", WorkstationId.Entrance);

            var generator = Place(Resources.Load<TimedGeneratorView>("TimedGeneratorView"), root, "TimedGenerator", -Spacing);
            SceneContent.SetField(view, "timedGenerators", new[] { generator });

            var spawnPoints = Enumerable.Range(0, 3).Select(i => Point("SpawnPoint" + i, root, -2 * Spacing, i)).ToArray();
            SceneContent.SetField(GetField<GuestSpawningPointParentView>(view, "guestSpawnPointsParent"), "guestSpawnPoints", spawnPoints);
            var exits = Enumerable.Range(0, 2).Select(i => Place(Resources.Load<MapExitView>("MapExitView"), root, "Exit" + i, -3 * Spacing)).ToArray();
            SceneContent.SetField(GetField<MapExitParentView>(view, "mapExitsParent"), "mapExits", exits);

            var ground = new GameObject("Ground").AddComponent<MeshRenderer>();
            ground.transform.SetParent(view.GroundContainer, false);

            var investorAnimator = GetField<Animator>(view.InvestorRewardsView, "animator");
            var controller = new RuntimeAnimatorController();
            var clip = new AnimationClip { name = "vip_boat_master_enter" };
            SceneContent.SetField(controller, "clips", new[] { clip });
            investorAnimator.runtimeAnimatorController = controller;

            var managementCenter = view.ManagementCenter;
            SceneContent.SetField(managementCenter, "clickable", managementCenter.GetComponent<WorldClickable>());

            BuildEntranceMesh();
            BuildLineMesh();
            BuildManagementCenterUI();
            BuildGuestReactionSprites();
            BuildCityStates();
            BuildCityPreview();
            WireInvestorCurrencyButton();
            WireUpgradeButtons(Resources.Load<MapAttractionUIView>(nameof(MapAttractionUIView)));
            WireUpgradeButtons(Resources.Load<MapEntranceUIView>(nameof(MapEntranceUIView)));
            foreach (var replaceable in root.GetComponentsInChildren<BaseMeshReplaceable>(true))
            {
                var evolution = ScriptableObject.CreateInstance<ResourcesMapper>();
                SceneContent.SetField(evolution, "assetPaths", new[] { "Meshes/" + replaceable.GetType().Name });
                SceneContent.SetField(replaceable, "evolution", evolution);
            }
            return view;
        }

        /// <summary>
        /// The entrance mesh: one queue line per possible entrance queue and the express line.
        /// </summary>
        private static void BuildEntranceMesh()
        {
            var mesh = Resources.Load<GameObject>("Meshes/" + nameof(MapEntranceView)).transform;
            if (mesh.childCount > 0)
            {
                return;
            }
            for (int i = 0; i < 8; i++)
            {
                Line(Resources.Load<MapEntranceQueueView>(nameof(MapEntranceQueueView)), mesh, "Queue" + i, i);
            }
            Line(Resources.Load<ExpressLineView>(nameof(ExpressLineView)), mesh, "ExpressLine", -1);
        }

        /// <summary>
        /// An attraction's line mesh: its queue and its exit line, whose ground material the
        /// exit line looks up by name.
        /// </summary>
        private static void BuildLineMesh()
        {
            var mesh = Resources.Load<GameObject>("Meshes/" + nameof(LineManagerView)).transform;
            if (mesh.childCount > 0)
            {
                return;
            }
            Line(Resources.Load<QueueView>(nameof(QueueView)), mesh, "Queue", 0);
            var exit = Line(Resources.Load<ExitLineView>(nameof(ExitLineView)), mesh, "ExitLine", 1);
            var ground = SceneContent.BlankAsset(typeof(Material));
            ground.name = "mat_line_ground";
            GetField<MeshRenderer>(exit, "exitLineMesh").material = (Material)ground;
        }

        /// <summary>
        /// The management centre screen's tab bar: its one tab, the build tab.
        /// </summary>
        private static void BuildManagementCenterUI()
        {
            var tabSelection = GetField<TabSelectionUI>(Resources.Load<ManagementCenterUIView>(nameof(ManagementCenterUIView)), "tabSelection");
            if (GetField<TabButtonUI[]>(tabSelection, "tabs").Length == 0)
            {
                SceneContent.SetField(tabSelection, "tabs", new[] { Place(Resources.Load<TabButtonUI>(nameof(TabButtonUI)), tabSelection.transform, "BuildTab", 0) });
            }
        }

        /// <summary>
        /// The guest reaction bubble's sprites: one blank sprite for each mood.
        /// </summary>
        private static void BuildGuestReactionSprites()
        {
            var reaction = Resources.Load<GuestReactionView>(nameof(GuestReactionView));
            foreach (var field in new[] { "angrySprites", "happySprites", "neutralSprites" })
            {
                SceneContent.SetField(reaction, field, new[] { (Sprite)SceneContent.BlankAsset(typeof(Sprite)) });
            }
        }

        /// <summary>
        /// A city row of the city management screen: one child for each of its four states.
        /// </summary>
        private static void BuildCityStates()
        {
            var city = GetField<CitySelectionElementUI>(Resources.Load<CityManagementUIView>(nameof(CityManagementUIView)), "cityPrefab");
            if (city.GetComponentInChildren<CitySelectionElementUIState>(true) == null)
            {
                Place(Resources.Load<CitySelectionElementUIStateLocked>(nameof(CitySelectionElementUIStateLocked)), city.transform, "Locked", 0);
                Place(Resources.Load<CitySelectionElementUIStateUnlocked>(nameof(CitySelectionElementUIStateUnlocked)), city.transform, "Unlocked", 0);
                Place(Resources.Load<CitySelectionElementUIStateAvailable>(nameof(CitySelectionElementUIStateAvailable)), city.transform, "Available", 0);
                Place(Resources.Load<CitySelectionElementUIStateCurrent>(nameof(CitySelectionElementUIStateCurrent)), city.transform, "Current", 0);
            }
        }

        /// <summary>
        /// The city preview, closed until a city is previewed: one entry per attraction of the
        /// largest map in the balance.
        /// </summary>
        private static void BuildCityPreview()
        {
            var preview = GetField<CityPreviewUIView>(Resources.Load<CityManagementUIView>(nameof(CityManagementUIView)), "cityPreviewUI");
            var entries = GetField<CityPreviewEntryUIView[]>(preview, "entries");
            var count = GameSession.Current.Balance.Maps.Values.Max(x => x.Workstations.Count);
            if (entries.Length < count)
            {
                SceneContent.SetField(preview, "entries", entries.Concat(Enumerable.Range(entries.Length, count - entries.Length)
                    .Select(i => Place(entries[0], entries[0].transform.parent, "entries" + i, 0))).ToArray());
            }
            preview.gameObject.SetActive(false);
        }

        /// <summary>
        /// The investor popup's secondary button is its hard-currency price button.
        /// </summary>
        private static void WireInvestorCurrencyButton()
        {
            var popup = Resources.Load<InvestorRewardsPopupUIView>(nameof(InvestorRewardsPopupUIView));
            var currencyButton = GetField<CurrencyButtonUI>(popup, "currencyButton");
            var secondaryButton = GetField<ButtonBehaviourUI>(popup, "secondaryButton");
            if (secondaryButton != currencyButton)
            {
                secondaryButton.gameObject.SetActive(false);
                SceneContent.SetField(popup, "secondaryButton", currencyButton);
            }
        }

        /// <summary>
        /// Each upgrade element's click repeater sits on the element's own price button.
        /// </summary>
        private static void WireUpgradeButtons(Component screen)
        {
            foreach (var element in screen.GetComponentsInChildren<AttractionUpgradeElementUI>(true))
            {
                SceneContent.SetField(GetField<ButtonClickRepeater>(element, "clickRepeater"), "button", element.Button);
            }
        }

        private static T Line<T>(T prefab, Transform mesh, string name, float z) where T : BaseLineView
        {
            var line = Place(prefab, mesh, name, 0);
            line.transform.localPosition = new Vector3(0, 0, z);
            var waypoints = Enumerable.Range(0, 3).Select(i => Point("Waypoint" + i, line.transform, -i * 16, 0).gameObject.AddComponent<PathWaypoint>()).ToArray();
            SceneContent.SetField(line, "waypoints", waypoints);
            return line;
        }

        private static T Place<T>(T prefab, Transform parent, string name, float x) where T : Component
        {
            var instance = Object.Instantiate(prefab, parent);
            instance.name = name;
            instance.transform.localPosition = new Vector3(x, 0, 0);
            return instance;
        }

        private static Transform Point(string name, Transform parent, float x, float z)
        {
            var point = new GameObject(name).transform;
            point.SetParent(parent, false);
            point.localPosition = new Vector3(x, 0, z);
            return point;
        }

        private static T GetField<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }
    }
}
