// Stands in for the Unity engine: UnityEngine.RectTransform (anchors, pivot, size and the rect they give).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Anchors, pivot and size start at Unity's defaults, but anchors change here only through
        /// CopyLayout, unlike Unity, which also exposes anchorMin, anchorMax and sizeDelta for
        /// setting.
        /// </summary>
        private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        private Vector2 size = new Vector2(100f, 100f);
        private Vector2 anchored;
        private float z;

        private Rect ParentRect => this.parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        private Vector2 AnchorReference
        {
            get
            {
                Rect pr = this.ParentRect;
                Vector2 a = this.anchorMinValue + Vector2.Scale(this.anchorMaxValue - this.anchorMinValue, this.pivotValue);
                return pr.min + Vector2.Scale(pr.size, a);
            }
        }

        public Vector2 pivot { get => this.pivotValue; set => this.pivotValue = value; }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 p = this.anchored + this.AnchorReference;
                return new Vector3(p.x, p.y, this.z);
            }
            set
            {
                this.anchored = (Vector2)value - this.AnchorReference;
                this.z = value.z;
            }
        }

        public Vector2 anchoredPosition { get => this.anchored; set => this.anchored = value; }

        public Rect rect
        {
            get
            {
                Vector2 s = Vector2.Scale(this.ParentRect.size, this.anchorMaxValue - this.anchorMinValue) + this.size;
                return new Rect(-Vector2.Scale(s, this.pivotValue), s);
            }
        }

        public Vector2 offsetMin
        {
            get => this.anchoredPosition - Vector2.Scale(this.size, this.pivotValue);
            set
            {
                Vector2 delta = value - this.offsetMin;
                this.size -= delta;
                this.anchoredPosition += Vector2.Scale(delta, Vector2.one - this.pivotValue);
            }
        }

        internal void CopyLayout(RectTransform from)
        {
            this.anchorMinValue = from.anchorMinValue;
            this.anchorMaxValue = from.anchorMaxValue;
            this.pivotValue = from.pivotValue;
            this.size = from.size;
            this.anchored = from.anchored;
            this.z = from.z;
        }

        private void GetLocalCorners(Vector3[] corners)
        {
            Rect r = this.rect;
            corners[0] = new Vector3(r.xMin, r.yMin, 0f);
            corners[1] = new Vector3(r.xMin, r.yMax, 0f);
            corners[2] = new Vector3(r.xMax, r.yMax, 0f);
            corners[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            this.GetLocalCorners(corners);
            for (int i = 0; i < 4; i++)
            {
                corners[i] = this.TransformPoint(corners[i]);
            }
        }
    }
}
