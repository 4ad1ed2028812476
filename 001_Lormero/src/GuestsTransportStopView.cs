using UnityEngine;

/// <summary>
/// Where the extra guests' bus stops: guests step off at random points between the two corners.
/// </summary>
public class GuestsTransportStopView : MonoBehaviour
{
    [SerializeField] private Transform spawnRangeMin;
    [SerializeField] private Transform spawnRangeMax;

    public Range<Vector3> SpawnRange => new Range<Vector3>(spawnRangeMin.position, spawnRangeMax.position);
}
