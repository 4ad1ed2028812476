// Stands in for the Unity engine: Instantiate, a copy of the whole hierarchy and of its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly object Skip = new object();
        private static readonly Assembly Engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                if (copy is ScriptableObject so)
                {
                    CopyFields(original, copy, new Dictionary<Object, Object>());
                    Lifecycle.ScriptableObjects.Add(so);
                    Messages.Send(so, "Awake");
                    Messages.Send(so, "OnEnable");
                }
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null)
            {
                Attach(t, parent);
                if (worldStays)
                {
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                }
            }
            else
            {
                root.sceneData = SceneManager.ActiveSceneData();
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            Lifecycle.ChildrenChanged(parent);
            if (root.InScene && root.activeInHierarchy)
            {
                Lifecycle.ActivationChanged(root, true);
            }
            return map[original];
        }

        internal static void Attach(Transform child, Transform parent)
        {
            child.parentTransform = parent;
            parent.children.Add(child);
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform)
            {
                tag = src.tag,
                layer = src.layer,
                hideFlags = src.hideFlags,
            };
            go.activeField = src.activeSelf;
            go.blank = src.blank;
            go.blankChildren = src.blankChildren;
            map[src] = go;
            map[src.transform] = go.transform;
            CopyTransform(src.transform, go.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform || !c)
                {
                    continue;
                }
                Component copy = (Component)Lifecycle.Create(c.GetType());
                copy.gameObject = go;
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).EnabledField = b.EnabledField;
                }
                go.components.Add(copy);
                if (copy is MonoBehaviour mb)
                {
                    Lifecycle.Behaviours.Add(mb);
                }
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                Attach(CloneTree(child.gameObject, map).transform, go.transform);
            }
            return go;
        }

        private static void CopyTransform(Transform from, Transform to)
        {
            if (from is RectTransform a && to is RectTransform b)
            {
                b.CopyLayout(a);
            }
            else
            {
                to.localPosition = from.localPosition;
            }
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsLiteral && !f.IsNotSerialized && ((f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), false));

        internal static bool IsCore(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(object) || t == typeof(ValueType);

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && !IsCore(t); t = t.BaseType)
            {
                bool engine = t.Assembly == Engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engine ? f.IsInitOnly && !f.FieldType.IsValueType : !IsSerialized(f))
                    {
                        continue;
                    }
                    object value = Copy(f.GetValue(src), map, depth);
                    if (value != Skip)
                    {
                        f.SetValue(dst, value);
                    }
                }
            }
        }

        /// <summary>
        /// Each value keeps its runtime type and a null stays null, whereas Unity's serializer
        /// stores a plain [Serializable] class field as its declared type and gives a null one a
        /// fresh instance.
        /// </summary>
        private static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Delegate _:
                    return Skip;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type == typeof(decimal))
            {
                return value;
            }
            if (depth > 7)
            {
                return Skip;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item = Copy(array.GetValue(i), map, depth + 1);
                    if (item == Skip)
                    {
                        return Skip;
                    }
                    copy.SetValue(item, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object item = Copy(element, map, depth + 1);
                    if (item == Skip)
                    {
                        return Skip;
                    }
                    copy.Add(item);
                }
                return copy;
            }
            // Any struct outside System namespaces is copied with all its fields, private ones
            // included, whether or not it is [Serializable]; Unity copies only a [Serializable]
            // struct's serialized fields.
            if (type.IsValueType)
            {
                if (type.Namespace != null && type.Namespace.StartsWith("System"))
                {
                    return value;
                }
                object boxed = RuntimeHelpers.GetUninitializedObject(type);
                CopyAllFields(value, boxed, map, depth);
                return boxed;
            }
            if (type.Assembly == Engine || type.IsSerializable)
            {
                if (type.Namespace != null && type.Namespace.StartsWith("System"))
                {
                    return Skip;
                }
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }

        private static void CopyAllFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in src.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object v = Copy(f.GetValue(src), map, depth + 1);
                if (v != Skip)
                {
                    f.SetValue(dst, v);
                }
            }
        }
    }
}
