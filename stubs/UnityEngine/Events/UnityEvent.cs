// Stands in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent: listeners are really called).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Only runtime listeners are kept; Unity also calls persistent ones set in the Inspector.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => this.listeners.Add(call);
        public void RemoveListener(UnityAction call) => this.listeners.Remove(call);

        public void Invoke()
        {
            foreach (var call in this.listeners.ToArray())
            {
                call();
            }
        }
    }
}
