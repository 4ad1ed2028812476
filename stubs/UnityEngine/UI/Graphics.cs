// Stands in for the Unity engine: UnityEngine.UI graphics (Graphic, MaskableGraphic, Image): they hold state, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color { get => this.m_Color; set => this.m_Color = value; }
        public RectTransform rectTransform => (RectTransform)this.transform;

        // The fade tweens the rendered colour only, which headless has none; `color` keeps its value, as in Unity.
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get => this.m_Sprite; set => this.m_Sprite = value; }
        public float fillAmount { get => this.m_FillAmount; set => this.m_FillAmount = Mathf.Clamp01(value); }
    }
}
