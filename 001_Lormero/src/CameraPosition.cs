/*
 * Serialized camera target for one interest point: the ground position, and the camera zoom used
 * when the point is not centered.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraPosition
{
    [SerializeField] private InterestPoint id;
    [SerializeField] private Vector3 position;
    [SerializeField] private float zoomDistance;

    public InterestPoint Id => id;
    public Vector3 Position => position;
    public float ZoomDistance => zoomDistance;
}
