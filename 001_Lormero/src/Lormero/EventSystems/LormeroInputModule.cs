using UnityEngine;
using UnityEngine.EventSystems;

namespace Lormero.EventSystems
{
    /// <summary>
    /// The standalone input module with its touch pointer data opened up, so the camera can tell
    /// which object a touch is over.
    /// </summary>
    public class LormeroInputModule : StandaloneInputModule
    {
        public PointerEventData GetTouchEventData(Touch touch, out bool pressed, out bool released) =>
            GetTouchPointerEventData(touch, out pressed, out released);
    }
}
