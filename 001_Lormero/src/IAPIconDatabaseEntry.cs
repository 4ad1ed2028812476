/*
 * Serializable pair of a string id and a sprite, editable in the inspector and through its
 * properties.
 */
using System;
using UnityEngine;

[Serializable]
public class IAPIconDatabaseEntry
{
    [SerializeField]
    private string id;

    [SerializeField]
    private Sprite icon;

    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public Sprite Icon
    {
        get
        {
            return icon;
        }
        set
        {
            icon = value;
        }
    }
}
