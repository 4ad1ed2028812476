using System.Collections.Generic;
using UnityEngine;

namespace Lormero.Utils
{
    /// <summary>
    /// Holds the pools by name; each pool keeps its objects under a child of the manager.
    /// </summary>
    public class ObjectPoolManager : SingletonMonoBehaviour<ObjectPoolManager>
    {
        private readonly Dictionary<string, ObjectPool> pools = new Dictionary<string, ObjectPool>();

        public ObjectPool GetOrCreatePool(string poolName, PoolableObject prefab, int initialSize = 0)
        {
            if (!this.pools.TryGetValue(poolName, out var pool))
            {
                var container = new GameObject(poolName).transform;
                container.SetParent(transform, false);
                this.pools[poolName] = pool = new ObjectPool(prefab, container, initialSize);
            }

            return pool;
        }
    }
}
