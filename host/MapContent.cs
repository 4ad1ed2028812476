using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Lormero.Host
{
    /// <summary>
    /// The content of a Map scene: the root MapView with blank placeholder views, one attraction per
    /// workstation of the map in the balance, the entrance, management centre, spawn points, exits
    /// and a timed generator, laid out on a line; each mesh view evolves through a blank mesh.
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

            foreach (var replaceable in root.GetComponentsInChildren<BaseMeshReplaceable>(true))
            {
                var evolution = ScriptableObject.CreateInstance<ResourcesMapper>();
                SceneContent.SetField(evolution, "assetPaths", new[] { "Meshes/" + replaceable.GetType().Name });
                SceneContent.SetField(replaceable, "evolution", evolution);
            }
            return view;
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
