/*
 * Once in Awake, adds a serialized offset to the object's local position when screen height
 * divided by width exceeds a threshold.
 */
using UnityEngine;

public class AspectRatioCameraOffset : MonoBehaviour
{
    [SerializeField] private float _triggerAspect = 1.8f;
    [SerializeField] private Vector3 _camPosOffset;

    public bool IsUltraWide => (float)Screen.height / Screen.width > _triggerAspect;

    void Awake()
    {
        if (IsUltraWide)
        {
            transform.localPosition += _camPosOffset;
        }
    }
}
