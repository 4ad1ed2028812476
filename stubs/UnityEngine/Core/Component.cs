// Stands in for the Unity engine: UnityEngine.Component (the link to its GameObject, GetComponent* forwarding).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get => this.owner; internal set => this.owner = value; }
        public Transform transform => this.owner?.transform;
        internal override string Name { get => this.owner?.name ?? this.objectName; set { if (this.owner != null) this.owner.name = value; else this.objectName = value ?? ""; } }
        public string tag { get => this.owner.tag; set => this.owner.tag = value; }

        public bool CompareTag(string tag) => this.owner.tag == tag;
        public T GetComponent<T>() => this.owner.GetComponent<T>();
        public Component GetComponent(Type type) => this.owner.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => this.owner.TryGetComponent(out component);
        public T[] GetComponents<T>() => this.owner.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => this.owner.GetComponents(results);
        public Component[] GetComponents(Type type) => this.owner.GetComponents(type);
        public T GetComponentInChildren<T>() => this.owner.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => this.owner.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => this.owner.GetComponentInChildren(type);
        public Component GetComponentInChildren(Type type, bool includeInactive) => this.owner.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => this.owner.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => this.owner.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> results) => this.owner.GetComponentsInChildren(results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => this.owner.GetComponentsInChildren(includeInactive, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => this.owner.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => this.owner.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => this.owner.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type) => this.owner.GetComponentInParent(type);
    }
}
