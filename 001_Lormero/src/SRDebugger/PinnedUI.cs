/*
 * Callback type receiving the RectTransform of a newly created pinned UI canvas.
 */
using UnityEngine;

namespace SRDebugger
{
    public delegate void PinnedUiCanvasCreated(RectTransform canvasTransform);
}
