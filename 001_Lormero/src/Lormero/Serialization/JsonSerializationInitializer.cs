using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;

namespace Lormero.Serialization
{
    public static class JsonSerializationInitializer
    {
        public static void Initialize()
        {
            //NOTE: secure the default values for settings for the save system using NewtonSoft.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings()
            {
                ContractResolver = new LormeroContractResolver(),

                //NOTE: we don't want an object being seialized to include fields that are default. i.e. 0 or false
                DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,

                //NOTE: we need to replace the old objects with the new objects. does not update them, but replaces instead.
                ObjectCreationHandling = ObjectCreationHandling.Replace,

                //NOTE: we don't want to pretty print.
                Formatting = Formatting.None,

                //NOTE: we need to serialize the types in this case so we are type safe
                TypeNameHandling = TypeNameHandling.Auto,

                //NOTE: only the game's own types may be named in a file.
                SerializationBinder = new GameTypesBinder(),

                Converters = new List<JsonConverter>() { new VectorConverter() }
            };
        }

        private class GameTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                return typeof(GameTypesBinder).Assembly.GetType(typeName, true);
            }
        }
    }
}
