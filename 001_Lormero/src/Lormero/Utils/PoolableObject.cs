using UnityEngine;

namespace Lormero.Utils
{
    /// <summary>
    /// An object an ObjectPool hands out and takes back; Despawn returns it to its pool.
    /// </summary>
    public abstract class PoolableObject : MonoBehaviour, IPoolableObject
    {
        private ObjectPool pool;

        public void Despawn()
        {
            pool.Return(this);
        }

        void IPoolableObject.OnCreate(ObjectPool pool)
        {
            this.pool = pool;
        }

        void IPoolableObject.OnSpawn() => OnSpawn();

        void IPoolableObject.OnDespawn() => OnDespawn();

        protected virtual void OnSpawn()
        {
        }

        protected virtual void OnDespawn()
        {
        }
    }
}
