// Stands in for the Unity engine: the object registry and the Awake/OnEnable/OnDisable/OnDestroy bookkeeping.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        internal static readonly List<GameObject> AllGameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<ScriptableObject> ScriptableObjects = new List<ScriptableObject>();
        private static readonly List<(Object target, float at)> pendingDestroy = new List<(Object, float)>();
        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal static Object Create(Type type) => (Object)Activator.CreateInstance(type, true);

        internal static IEnumerable<Type> RequiredComponents(Type type) =>
            type.GetCustomAttributes<RequireComponent>(true).Select(a => a.m_Type0).Where(t => t != null);

        internal static Type FindType(string name, Type baseType)
        {
            string key = baseType.FullName + ":" + name;
            if (!typeCache.TryGetValue(key, out Type found))
            {
                found = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .FirstOrDefault(t => (t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t) && !t.IsAbstract);
                typeCache[key] = found;
            }
            return found;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Behaviours.Add(mb);
                if (c.gameObject.InScene && c.gameObject.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake");
            }
            if (mb.EnabledField && !mb.enableSent && mb && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Messages.Send(mb, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            if (mb.enableSent)
            {
                mb.enableSent = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb)
                {
                    if (!active)
                    {
                        Sleep(mb);
                    }
                    else if (go.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (b is MonoBehaviour mb && mb && mb.gameObject.InScene && mb.gameObject.activeInHierarchy)
            {
                if (value)
                {
                    Wake(mb);
                }
                else if (mb.enableSent)
                {
                    mb.enableSent = false;
                    Messages.Send(mb, "OnDisable");
                }
            }
        }

        internal static void ChildrenChanged(Transform t)
        {
            if (t && t.gameObject.InScene && t.gameObject.activeInHierarchy)
            {
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.isActiveAndEnabled)
                    {
                        Messages.Send(mb, "OnTransformChildrenChanged");
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object target, float delay) => pendingDestroy.Add((target, Time.time + delay));

        internal static void RunPendingDestroys(bool all)
        {
            foreach (var entry in pendingDestroy.ToArray())
            {
                if (all || entry.at <= Time.time)
                {
                    pendingDestroy.Remove(entry);
                    DestroyNow(entry.target);
                }
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (!target)
            {
                return;
            }
            switch (target)
            {
                case GameObject go:
                    ActivationChanged(go, false);
                    Transform parent = go.transform.parent;
                    DestroyTree(go);
                    parent?.children.Remove(go.transform);
                    ChildrenChanged(parent);
                    break;
                // Destroying a Transform takes its whole GameObject with it here, while Unity
                // refuses with an error and destroys nothing.
                case Transform t:
                    DestroyNow(t.gameObject);
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        Sleep(mb);
                        if (mb.awoken)
                        {
                            Messages.Send(mb, "OnDestroy");
                        }
                        Behaviours.Remove(mb);
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                case ScriptableObject so:
                    Messages.Send(so, "OnDisable");
                    Messages.Send(so, "OnDestroy");
                    ScriptableObjects.Remove(so);
                    so.destroyed = true;
                    break;
                default:
                    target.destroyed = true;
                    break;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && mb)
                {
                    Messages.Send(mb, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                    Behaviours.Remove(mb);
                }
            }
            go.destroyed = true;
            AllGameObjects.Remove(go);
        }

        internal static void Clear()
        {
            pendingDestroy.Clear();
            AllGameObjects.Clear();
            Behaviours.Clear();
            ScriptableObjects.Clear();
        }
    }
}
