// Stands in for the Unity engine: the blank prefabs and assets that take the place of art and prefabs the tree lacks.
// A blank prefab (and its clones) also carries any component its scripts ask of it with GetComponent, and a blank
// child with any component asked of it with GetComponentInChildren, as the missing prefab would; not one of a type the
// game loads as a prefab of its own (Resources.Load<T>), since the game makes those at run time. A serialized list of
// element views holds one blank element.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        private const int MaxDepth = 8;

        /// <summary>
        /// Unity's Resources.Load gives null for a path that holds no asset; the Resources class
        /// here builds the object with this method instead. The result is a new blank GameObject,
        /// or the requested component on one, and Fill then gives its serialized references blank
        /// objects.
        /// </summary>
        internal static Object Prefab(string name, Type type)
        {
            var root = new GameObject(name, true) { blank = true, blankChildren = true };
            if (type == typeof(GameObject))
            {
                return root;
            }
            Component c = type == typeof(Transform) || type == typeof(RectTransform) ? root.transform : root.GetComponent(type) ?? root.AddComponent(type);
            Fill(c, 0, new List<Type> { type });
            return c;
        }

        private static void Fill(Component c, int depth, List<Type> chain)
        {
            foreach (FieldInfo f in UnityJson.SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                Type e = t.GetElementType();
                if (t.IsArray && ((Array)f.GetValue(c))?.Length is null or 0 && typeof(Component).IsAssignableFrom(e) && !e.IsAbstract && e != typeof(Transform) && depth < MaxDepth && !chain.Contains(e))
                {
                    // A prefab's list of element views holds at least one element.
                    var element = new GameObject(f.Name, true) { blank = true, blankChildren = c.gameObject.blankChildren };
                    Cloner.Attach(element.transform, c.transform);
                    Component item = element.AddComponent(e);
                    Array array = Array.CreateInstance(e, 1);
                    array.SetValue(item, 0);
                    f.SetValue(c, array);
                    chain.Add(e);
                    Fill(item, depth + 1, chain);
                    chain.Remove(e);
                    continue;
                }
                if (f.GetValue(c) != null || !typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    if (depth >= MaxDepth || t.IsAbstract || chain.Contains(t))
                    {
                        continue;
                    }
                    var child = new GameObject(f.Name, true) { blank = true, blankChildren = c.gameObject.blankChildren };
                    Cloner.Attach(child.transform, c.transform);
                    Component added = t == typeof(GameObject) ? null : t == typeof(Transform) || t == typeof(RectTransform) ? child.transform : child.AddComponent(t);
                    f.SetValue(c, t == typeof(GameObject) ? (object)child : added);
                    if (added != null && !(added is Transform))
                    {
                        chain.Add(t);
                        Fill(added, depth + 1, chain);
                        chain.Remove(t);
                    }
                }
                else
                {
                    f.SetValue(c, Blank(t, f.Name));
                }
            }
            UnityJson.FillDefaults(c);
        }

        internal static Component Child(GameObject parent, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform) || OwnPrefabTypes(type.Assembly).Contains(type))
            {
                return null;
            }
            var child = new GameObject(type.Name, true) { blank = true, blankChildren = true };
            child.SetActive(false);
            Cloner.Attach(child.transform, parent.transform);
            Component added = type == typeof(RectTransform) ? child.transform : child.AddComponent(type);
            Fill(added, 1, new List<Type> { type });
            child.SetActive(true);
            return added;
        }

        private static readonly Dictionary<Assembly, HashSet<Type>> ownPrefabTypes = new Dictionary<Assembly, HashSet<Type>>();

        // The T of every Resources.Load<T> call (a call to a generic method instance) in the assembly's code.
        private static HashSet<Type> OwnPrefabTypes(Assembly assembly)
        {
            if (ownPrefabTypes.TryGetValue(assembly, out HashSet<Type> types))
            {
                return types;
            }
            types = ownPrefabTypes[assembly] = new HashSet<Type>();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Type t in assembly.GetTypes())
            {
                foreach (MethodBase m in t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all)))
                {
                    byte[] il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
                    for (int i = 0; i + 4 < il.Length; i++)
                    {
                        if (il[i] != 0x28 || il[i + 4] != 0x2B)
                        {
                            continue;
                        }
                        try
                        {
                            MethodBase called = m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1), t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null);
                            if (called.DeclaringType == typeof(Resources) && called.Name == nameof(Resources.Load))
                            {
                                types.Add(called.GetGenericArguments()[0]);
                            }
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                }
            }
            return types;
        }

        internal static Component EngineComponent(GameObject go, Type type) =>
            typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)
                ? go.AddComponent(type, c => Fill(c, 1, new List<Type> { type })) : null;

        internal static Object Blank(Type type, string name)
        {
            if (type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                return null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                ScriptableObject so = ScriptableObject.CreateSilently(type);
                so.name = name;
                UnityJson.FillDefaults(so);
                return so;
            }
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }
}
