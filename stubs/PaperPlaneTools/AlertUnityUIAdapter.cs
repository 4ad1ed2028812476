// Stands in for PaperPlaneTools' Unity UI alert adapter: the MonoBehaviour the game's review popup derives from.
using UnityEngine;

namespace PaperPlaneTools
{
    public class AlertUnityUIAdapter : MonoBehaviour
    {
    }
}
