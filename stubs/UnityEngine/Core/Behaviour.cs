// Stands in for the Unity engine: UnityEngine.Behaviour (enabled, isActiveAndEnabled).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => this.isEnabled;
            set
            {
                if (this.isEnabled == value)
                {
                    return;
                }
                this.isEnabled = value;
                Lifecycle.EnabledChanged(this, value);
            }
        }

        public bool isActiveAndEnabled => this.isEnabled && this.IsAlive && this.owner != null && this.owner.activeInHierarchy && this.owner.InScene;

        internal bool EnabledField { get => this.isEnabled; set => this.isEnabled = value; }
    }
}
