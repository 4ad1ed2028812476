/*
 * Hooks an ObjectPool member implements: creation given its pool, spawn and despawn notifications,
 * and a Despawn request.
 */
using UnityEngine;

namespace Lormero.Utils
{
    public interface IPoolableObject
    {
        void Despawn();
        void OnCreate(ObjectPool pool);
        void OnSpawn();
        void OnDespawn();
    }
}
