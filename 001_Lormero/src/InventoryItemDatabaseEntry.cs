/*
 * Read-only serializable pair of an item id and its sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class InventoryItemDatabaseEntry
{
    [SerializeField]
    private string id;

    [SerializeField]
    private Sprite sprite;

    public string Id => id;

    public Sprite Sprite => sprite;
}
