// Stands in for the Unity engine: sends the engine's messages (Awake, Update, ...) by reflection on the declared methods.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static object Send(Object target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name, arg != null) ?? (arg != null ? Find(target.GetType(), name, false) : null);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (!cache.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && m.GetParameters().Length == (withArg ? 1 : 0))
                        {
                            found = m;
                            break;
                        }
                    }
                }
                cache[key] = found;
            }
            return found;
        }
    }
}
