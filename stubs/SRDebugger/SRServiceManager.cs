// Stands in for SRF's service locator (SRF.Service): a service is the one registered for its type, or else an
// instance of the class marked [Service(typeof(T))] in any loaded assembly, made on first request.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SRF.Service
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        internal Type ServiceType { get; }

        public ServiceAttribute(Type serviceType) => ServiceType = serviceType;
    }

    public static class SRServiceManager
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static T GetService<T>() where T : class
        {
            if (services.TryGetValue(typeof(T), out object service))
            {
                return (T)service;
            }
            Type implementation = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => !t.IsAbstract && t.GetCustomAttributes(typeof(ServiceAttribute), false)
                    .Any(a => ((ServiceAttribute)a).ServiceType == typeof(T)));
            if (implementation == null)
            {
                UnityEngine.Debug.LogWarning($"[SRServiceManager] No service implementation found for {typeof(T).Name}.");
                return null;
            }
            T created = (T)Activator.CreateInstance(implementation);
            services[typeof(T)] = created;
            return created;
        }
    }
}
