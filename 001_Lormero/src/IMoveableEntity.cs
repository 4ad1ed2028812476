/*
 * Entity that exposes only its current world position.
 */
using UnityEngine;

public interface IMoveableEntity {
    Vector3 Position { get; }
}
