// Stands in for the Unity engine: Camera (a perspective camera's real projection maths), Canvas, CanvasGroup, RectTransformUtility.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float fieldOfView = 60f;
        [SerializeField] private float nearClip = 0.3f;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public float nearClipPlane { get => this.nearClip; set => this.nearClip = value; }
        public int cullingMask { get; set; } = -1;

        private float TanHalfFov => (float)Math.Tan(this.fieldOfView * Mathf.Deg2Rad / 2f);
        private float Aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

        /// <summary>
        /// Perspective only, and it maps across the whole Screen, where Unity maps into the
        /// camera's pixel rect; z is depth along the view axis, as in Unity.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(this.transform.rotation) * (position - this.transform.position);
            float x = local.x / (local.z * this.TanHalfFov * this.Aspect), y = local.y / (local.z * this.TanHalfFov);
            return new Vector3((x + 1f) / 2f * Screen.width, (y + 1f) / 2f * Screen.height, local.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);

        /// <summary>
        /// This also spans the whole Screen and ignores the viewport rect that Unity would honour.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float x = pos.x / Screen.width * 2f - 1f, y = pos.y / Screen.height * 2f - 1f;
            Vector3 dir = this.transform.rotation * new Vector3(x * this.TanHalfFov * this.Aspect, y * this.TanHalfFov, 1f);
            return new Ray(this.transform.position + dir * this.nearClip, dir);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Ray ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
            var plane = new Plane(rect.rotation * -Vector3.forward, rect.position);
            if (!plane.Raycast(ray, out float distance))
            {
                return false;
            }
            localPoint = rect.InverseTransformPoint(ray.GetPoint(distance));
            return true;
        }
    }
}
