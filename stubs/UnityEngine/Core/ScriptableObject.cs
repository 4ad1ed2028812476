// Stands in for the Unity engine: UnityEngine.ScriptableObject (CreateInstance).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Lifecycle.Create(type);
            Lifecycle.ScriptableObjects.Add(so);
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
            return so;
        }

        /// <summary>
        /// Sends neither Awake nor OnEnable; Resources sends them itself after filling the fields.
        /// </summary>
        internal static ScriptableObject CreateSilently(Type type)
        {
            var so = (ScriptableObject)Lifecycle.Create(type);
            Lifecycle.ScriptableObjects.Add(so);
            return so;
        }
    }
}
