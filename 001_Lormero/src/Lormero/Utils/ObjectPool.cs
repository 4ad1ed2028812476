/*
 * Recycles instances of one prefab. GetElement pops an idle instance or instantiates a new one,
 * and Return pushes it back, deactivated and reparented under the container. Every instance comes
 * from Create, which passes the pool to it through OnCreate so that it can later return itself.
 * OnSpawn runs on each hand-out and OnDespawn on each return.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lormero.Utils
{
    /// <summary>
    /// Copies of one prefab, kept inactive under the pool's container until handed out again.
    /// </summary>
    public class ObjectPool
    {
        private readonly PoolableObject prefab;
        private readonly Transform container;
        /// <summary>
        /// Holds only idle instances; handed-out ones are not tracked, so an empty stack makes the
        /// pool grow by one.
        /// </summary>
        private readonly Stack<PoolableObject> available = new Stack<PoolableObject>();

        public ObjectPool(PoolableObject prefab, Transform container, int initialSize)
        {
            this.prefab = prefab;
            this.container = container;
            for (int i = 0; i < initialSize; i++)
            {
                this.available.Push(Create());
            }
        }

        public T GetElement<T>() where T : PoolableObject => (T)GetElement();

        public PoolableObject GetElement()
        {
            var element = this.available.Count > 0 ? this.available.Pop() : Create();
            ((IPoolableObject)element).OnSpawn();
            return element;
        }

        /// <summary>
        /// An element already back in the pool is left as it is.
        /// </summary>
        public void Return(PoolableObject element)
        {
            // A linear search of the stack, so returning the same element twice pushes it only
            // once and skips a second OnDespawn.
            if (this.available.Contains(element))
            {
                return;
            }

            this.available.Push(element);
            ((IPoolableObject)element).OnDespawn();
            element.gameObject.SetActive(false);
            element.transform.SetParent(this.container, false);
        }

        private PoolableObject Create()
        {
            var element = Object.Instantiate(this.prefab, this.container);
            ((IPoolableObject)element).OnCreate(this);
            element.gameObject.SetActive(false);
            return element;
        }
    }
}
