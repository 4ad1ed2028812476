/*
 * Serializable holder for a queue length, exposed through a property.
 */
using System;
using UnityEngine;

[Serializable]
public class QueueData
{
    public float Length { get => length; set => length = value; }

    [SerializeField] private float length;
}
