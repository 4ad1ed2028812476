/*
 * Map description covering its id, timed generator ids, ground container transform, modifiers,
 * guest settings and the spawn range for extra guests.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public interface IMapData {
    MapId MapId { get; }

    Guid[] TimedGenerators { get; }

    Transform GroundContainer { get; }

    MapModifiers Modifiers { get; }

    MapGuestSettingsData MapGuestSettings { get; }
    
    Range<Vector3> ExtraGuestsSpawnRange { get; }

}
