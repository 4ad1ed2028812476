/*
 * Object whose mesh is swapped through ReplaceMesh, exposing its name, transform and evolution
 * resources mapper.
 */
using UnityEngine;

public interface IMeshReplaceable {
    string Name { get; }
    Transform Transform { get; }
    ResourcesMapper Evolution { get; }

    GameObject ReplaceMesh(GameObject mesh);
}
