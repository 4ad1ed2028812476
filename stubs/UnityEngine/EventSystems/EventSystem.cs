// Stands in for the Unity engine: UnityEngine.EventSystems (event system, input modules, pointer data, handler interfaces).
// Headless there is no pointer: a host clicks an object by calling OnPointerClick on its IPointerClickHandler components.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        internal bool IsActive() => this.isActiveAndEnabled;

        protected virtual void Awake()
        {
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        /// <summary>
        /// This gives the most recently enabled event system, unlike Unity, which gives the first
        /// one in its list.
        /// </summary>
        public static EventSystem current => systems.Count > 0 ? systems[systems.Count - 1] : null;

        public BaseInputModule currentInputModule => this.GetComponent<BaseInputModule>();

        protected virtual void OnEnable() => systems.Add(this);
        protected virtual void OnDisable() => systems.Remove(this);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        internal Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
    }

    public abstract class PointerInputModule : BaseInputModule
    {
        private readonly Dictionary<int, PointerEventData> pointerData = new Dictionary<int, PointerEventData>();

        /// <summary>
        /// Only position and the pressed and released flags are set here; Unity also computes
        /// delta, sets the button and raycasts to fill pointerCurrentRaycast.
        /// </summary>
        protected PointerEventData GetTouchPointerEventData(Touch input, out bool pressed, out bool released)
        {
            if (!this.pointerData.TryGetValue(input.fingerId, out PointerEventData data))
            {
                this.pointerData[input.fingerId] = data = new PointerEventData(EventSystem.current);
            }
            pressed = input.phase == TouchPhase.Began;
            released = input.phase == TouchPhase.Canceled || input.phase == TouchPhase.Ended;
            data.position = input.position;
            return data;
        }
    }

    public class StandaloneInputModule : PointerInputModule
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
