/*
 * Immutable, by-value pairing of a workstation id with a world position.
 */
using UnityEngine;

public readonly struct AttractionPosition
{
    public readonly WorkstationId Id;
    public readonly Vector3 Position;

    public AttractionPosition(WorkstationId id, Vector3 position)
    {
        Id = id;
        Position = position;
    }
}
