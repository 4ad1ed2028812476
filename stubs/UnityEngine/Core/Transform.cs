// Stands in for the Unity engine: UnityEngine.Transform (hierarchy and local/world position, rotation, scale).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        private Vector3 localPos = Vector3.zero;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent { get => this.parentTransform; set => this.SetParent(value, true); }
        internal Transform root => this.parentTransform == null ? this : this.parentTransform.root;
        public int childCount => this.children.Count;

        public virtual Vector3 localPosition { get => this.localPos; set => this.localPos = value; }
        public Quaternion localRotation { get => this.localRot; set => this.localRot = value; }
        public Vector3 localScale { get => this.localScl; set => this.localScl = value; }

        public Vector3 position
        {
            get => this.parentTransform == null ? this.localPosition : this.parentTransform.TransformPoint(this.localPosition);
            set => this.localPosition = this.parentTransform == null ? value : this.parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => this.parentTransform == null ? this.localRot : this.parentTransform.rotation * this.localRot;
            set => this.localRotation = this.parentTransform == null ? value : Quaternion.Inverse(this.parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => this.rotation.eulerAngles; set => this.rotation = Quaternion.Euler(value); }

        public Vector3 lossyScale => this.parentTransform == null ? this.localScl : Vector3.Scale(this.parentTransform.lossyScale, this.localScl);

        public void SetParent(Transform p) => this.SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this.parentTransform || this.destroyed)
            {
                return;
            }
            for (Transform t = p; t != null; t = t.parentTransform)
            {
                if (t == this)
                {
                    return;
                }
            }
            Vector3 pos = this.position;
            Quaternion rot = this.rotation;
            Vector3 scale = this.lossyScale;
            bool wasActive = this.gameObject.activeInHierarchy;
            bool wasInScene = this.gameObject.InScene;
            var oldScene = this.root.gameObject.sceneData;
            Transform old = this.parentTransform;
            old?.children.Remove(this);
            this.parentTransform = p;
            p?.children.Add(this);
            if (p == null)
            {
                this.gameObject.sceneData = oldScene;
            }
            if (worldPositionStays)
            {
                this.position = pos;
                this.rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                this.localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Lifecycle.ChildrenChanged(old);
            Lifecycle.ChildrenChanged(p);
            if (wasInScene && this.gameObject.InScene && wasActive != this.gameObject.activeInHierarchy)
            {
                Lifecycle.ActivationChanged(this.gameObject, !wasActive);
            }
            else if (!wasInScene && this.gameObject.InScene && this.gameObject.activeInHierarchy)
            {
                Lifecycle.ActivationChanged(this.gameObject, true);
            }
        }

        internal void TakeOver(Transform other)
        {
            this.parentTransform = other.parentTransform;
            this.localPosition = other.localPosition;
            this.localRot = other.localRot;
            this.localScl = other.localScl;
            this.children.AddRange(other.children);
            foreach (Transform c in this.children)
            {
                c.parentTransform = this;
            }
            if (this.parentTransform != null)
            {
                int i = this.parentTransform.children.IndexOf(other);
                this.parentTransform.children[i] = this;
            }
            other.children.Clear();
            other.parentTransform = null;
            other.destroyed = true;
        }

        private static float Div(float a, float b) => b == 0f ? a : a / b;

        public Transform GetChild(int index) => this.children[index];
        public int GetSiblingIndex() => this.parentTransform == null ? this.RootSiblings().IndexOf(this) : this.parentTransform.children.IndexOf(this);

        private void SetSiblingIndex(int index)
        {
            // A top-level transform keeps its place, so SetAsFirstSibling and SetAsLastSibling do
            // nothing on a root object. In Unity, they also reorder root objects within their
            // scene.
            if (this.parentTransform == null)
            {
                return;
            }
            List<Transform> list = this.parentTransform.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
            Lifecycle.ChildrenChanged(this.parentTransform);
        }

        public void SetAsFirstSibling() => this.SetSiblingIndex(0);
        public void SetAsLastSibling() => this.SetSiblingIndex(int.MaxValue);

        private List<Transform> RootSiblings() =>
            Lifecycle.AllGameObjects.Where(g => g && g.transform.parentTransform == null && g.sceneData == this.gameObject.sceneData).Select(g => g.transform).ToList();

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                current = part == ".." ? current.parentTransform : current?.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public IEnumerator GetEnumerator() => this.children.ToList().GetEnumerator();

        public void Translate(float x, float y, float z, Space relativeTo) => this.Translate(new Vector3(x, y, z), relativeTo);
        public void Translate(Vector3 translation, Space relativeTo) =>
            this.position += relativeTo == Space.World ? translation : this.TransformDirection(translation);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - this.position;
            if (dir != Vector3.zero)
            {
                this.rotation = Quaternion.LookRotation(dir, worldUp);
            }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = this.localPosition + this.localRot * Vector3.Scale(this.localScl, p);
            return this.parentTransform == null ? local : this.parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = this.parentTransform == null ? p : this.parentTransform.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(this.localRot) * (local - this.localPosition);
            return new Vector3(Div(v.x, this.localScl.x), Div(v.y, this.localScl.y), Div(v.z, this.localScl.z));
        }
        private Vector3 TransformDirection(Vector3 d) => this.rotation * d;
    }
}
