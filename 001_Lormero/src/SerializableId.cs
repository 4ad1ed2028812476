/*
 * Wraps a string id that Unity serializes with its owner but hides from the Inspector.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SerializableId
{
    [SerializeField, HideInInspector] private string id;

    public string Id
    {
        get { return id; }
        set { id = value; }
    }
}
