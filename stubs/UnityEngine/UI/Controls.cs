// Stands in for the Unity engine: UnityEngine.UI controls (Selectable, Button, Slider, ScrollRect); clicks really call the listeners.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        public bool interactable { get => this.m_Interactable; set => this.m_Interactable = value; }
        public Image image { get => this.m_TargetGraphic as Image; set => this.m_TargetGraphic = value; }

        protected override void Awake()
        {
            if (this.m_TargetGraphic == null)
            {
                this.m_TargetGraphic = this.GetComponent<Graphic>();
            }
        }

        /// <summary>
        /// Only the flag is read here, whereas Unity also treats a selectable as off when a parent
        /// CanvasGroup disallows interaction.
        /// </summary>
        internal bool IsInteractable() => this.m_Interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => this.m_OnClick; set => this.m_OnClick = value; }

        /// <summary>
        /// The event data is ignored here, whereas Unity reacts only to a left-button click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (this.IsActive() && this.IsInteractable())
            {
                this.m_OnClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;

        public float minValue { get => this.m_MinValue; set { this.m_MinValue = value; this.value = this.m_Value; } }
        public float maxValue { get => this.m_MaxValue; set { this.m_MaxValue = value; this.value = this.m_Value; } }
        public virtual float value { get => this.m_Value; set => this.m_Value = Mathf.Clamp(value, this.m_MinValue, this.m_MaxValue); }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private float m_VerticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition { get => this.m_VerticalNormalizedPosition; set => this.m_VerticalNormalizedPosition = value; }
    }
}
