using System;

namespace Lormero.RemoteConfig
{
    /// <summary>
    /// Serves a settings interface over the current value of one remote key, by default the key
    /// named after the settings class. The settings classes discard OnUpdate handlers, so OnUpdate
    /// is raised here, whenever a fetched value differs.
    /// </summary>
    public abstract class RemoteConfigSettings<T>
    {
        public event Action OnUpdate;

        protected T Value => this.remoteValue.Value;

        private readonly RemoteValue<T> remoteValue;

        protected RemoteConfigSettings() : this(new RemoteValue<T>(typeof(T).Name))
        {
        }

        protected RemoteConfigSettings(RemoteValue<T> remoteValue)
        {
            this.remoteValue = remoteValue;
            remoteValue.OnValueChange += () => OnUpdate?.Invoke();
        }
    }
}
