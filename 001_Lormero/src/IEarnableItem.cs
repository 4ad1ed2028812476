/*
 * Item that can be earned, with type, title, description and sprite.
 */
using TMPro;
using UnityEngine;

public interface IEarnableItem
{
    EarnableItemType Type { get; }
    string Title { get; }
    string Description { get; }
    Sprite Sprite { get; }
}
