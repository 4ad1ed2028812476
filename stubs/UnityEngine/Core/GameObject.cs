// Stands in for the Unity engine: UnityEngine.GameObject (components, activity, scene membership).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData sceneData;
        internal bool activeField = true;
        internal bool blank;
        internal bool blankChildren;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            this.sceneData = SceneManager.ActiveSceneData();
            foreach (Type type in components ?? Type.EmptyTypes)
            {
                this.AddComponent(type);
            }
        }

        // Not in any scene, like a prefab asset: it gets no messages until it is instantiated or parented into a scene.
        internal GameObject(string name, bool rect)
        {
            this.objectName = name ?? "";
            this.components.Add(rect ? new RectTransform { gameObject = this } : new Transform { gameObject = this });
            Lifecycle.AllGameObjects.Add(this);
        }

        public Transform transform => (Transform)this.components[0];
        public bool activeSelf => this.activeField;
        public bool activeInHierarchy => this.activeField && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);
        public int layer { get; set; }
        internal string tag { get; set; } = "Untagged";

        internal bool InScene => this.transform.root.gameObject.sceneData != null;

        public void SetActive(bool value)
        {
            if (this.activeField == value || this.destroyed)
            {
                return;
            }
            bool wasActive = this.activeInHierarchy;
            this.activeField = value;
            if (wasActive != this.activeInHierarchy && this.InScene)
            {
                Lifecycle.ActivationChanged(this, value);
            }
        }

        public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

        private static readonly List<Type> adding = new List<Type>();

        public Component AddComponent(Type type) => this.AddComponent(type, null);

        internal Component AddComponent(Type type, Action<Component> beforeAwake)
        {
            if (type == typeof(Transform))
            {
                return null;
            }
            if (type == typeof(RectTransform))
            {
                return this.MakeRectTransform();
            }
            adding.Add(type);
            foreach (Type required in Lifecycle.RequiredComponents(type))
            {
                if (!this.components.Any(c => required.IsInstanceOfType(c) && c.IsAlive) && !adding.Any(required.IsAssignableFrom))
                {
                    this.AddComponent(required);
                }
            }
            adding.Remove(type);
            var c = (Component)Lifecycle.Create(type);
            c.gameObject = this;
            this.components.Add(c);
            UnityJson.FillDefaults(c);
            beforeAwake?.Invoke(c);
            Lifecycle.ComponentAdded(c);
            return c;
        }

        internal RectTransform MakeRectTransform()
        {
            if (this.components[0] is RectTransform rt)
            {
                return rt;
            }
            rt = new RectTransform { gameObject = this };
            rt.TakeOver(this.transform);
            this.components[0] = rt;
            return rt;
        }

        public T GetComponent<T>() => (T)(object)this.GetComponent(typeof(T));
        /// <summary>
        /// When blank is set, a missing component gives a placeholder from Placeholders instead of
        /// null, unlike Unity, which returns null.
        /// </summary>
        internal Component GetComponent(Type type) =>
            this.components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.IsAlive) ?? (this.blank ? Placeholders.EngineComponent(this, type) : null);
        internal bool TryGetComponent<T>(out T component) => (component = this.GetComponent<T>()) != null;
        internal Component[] GetComponents(Type type) => this.components.Where(c => type.IsInstanceOfType(c) && c.IsAlive).ToArray();

        public T GetComponentInChildren<T>() => this.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)this.GetComponentInChildren(typeof(T), includeInactive);
        internal Component GetComponentInChildren(Type type, bool includeInactive) =>
            this.GetComponentsInChildren(type, includeInactive).FirstOrDefault() ?? (this.blankChildren ? Placeholders.Child(this, type) : null);
        public T[] GetComponentsInChildren<T>() => this.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => this.GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            this.Collect(type, includeInactive, found);
            return found.ToArray();
        }

        private void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !this.activeInHierarchy)
            {
                return;
            }
            found.AddRange(this.GetComponents(type));
            foreach (Transform child in this.transform.children.ToArray())
            {
                child.gameObject.Collect(type, includeInactive, found);
            }
        }

        internal T GetComponentInParent<T>() => (T)(object)this.GetComponentsInParent(typeof(T), false).FirstOrDefault();
        private Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            for (Transform t = this.transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    found.AddRange(t.gameObject.GetComponents(type));
                }
            }
            return found.ToArray();
        }
    }
}
