// Stands in for the Unity engine: UnityEngine.Component (the link to its GameObject, GetComponent* forwarding).

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get => this.owner; internal set => this.owner = value; }
        public Transform transform => this.owner?.transform;
        internal override string Name { get => this.owner?.name ?? this.objectName; set { if (this.owner != null) this.owner.name = value; else this.objectName = value ?? ""; } }

        internal bool CompareTag(string tag) => this.owner.tag == tag;
        public T GetComponent<T>() => this.owner.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => this.owner.TryGetComponent(out component);
        public T GetComponentInChildren<T>() => this.owner.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => this.owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => this.owner.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => this.owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => this.owner.GetComponentInParent<T>();
    }
}
