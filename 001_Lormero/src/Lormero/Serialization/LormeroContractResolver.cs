using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Serialization;

namespace Lormero.Serialization
{
    /// <summary>
    /// camelCase names, explicit JsonProperty names included. A dictionary whose keys are not strings
    /// (MapId, int) is written as an array of key/value pairs, so its keys keep their type.
    /// </summary>
    public class LormeroContractResolver : DefaultContractResolver
    {
        public LormeroContractResolver()
        {
            NamingStrategy = new CamelCaseNamingStrategy(false, true);
        }

        protected override JsonContract CreateContract(Type objectType)
        {
            if (objectType.GetInterfaces().Any(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IDictionary<,>) && x.GetGenericArguments()[0] != typeof(string)))
            {
                return CreateArrayContract(objectType);
            }

            return base.CreateContract(objectType);
        }
    }
}
