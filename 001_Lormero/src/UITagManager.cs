/*
 * Keeps an on/off state per tag and applies it to registered UI elements. Subscribing records each
 * new tag as on, and hides the element if one of its tags is already off. SetTagActive stores the
 * state and applies it to every element that carries that tag.
 */
using System.Collections.Generic;
using System.Linq;

public class UITagManager
{
    private readonly List<ITaggedUI> taggedUIs = new List<ITaggedUI>(20);
    private readonly Dictionary<string, bool> tagStates = new Dictionary<string, bool>(10);

    public void SubscribeElement(ITaggedUI item)
    {
        if (item.UITags == null)
        {
            return;
        }

        taggedUIs.Add(item);
        foreach (string tag in item.UITags)
        {
            if (!tagStates.ContainsKey(tag))
            {
                tagStates.Add(tag, true);
            }
            else if (tagStates[tag] == false)
            {
                item.SetActive(false);
            }
        }
    }

    public void UnsubscribeElement(ITaggedUI item)
    {
        taggedUIs.Remove(item);
    }

    public void SetTagActive(string tag, bool active)
    {
        // The indexer assignment also adds a tag that no element has subscribed with yet.
        tagStates[tag] = active;
        foreach (var taggedUI in taggedUIs)
        {
            if (ContainsTag(taggedUI, tag))
            {
                taggedUI.SetActive(active);
            }
        }
    }

    private bool ContainsTag(ITaggedUI item, string tag)
    {
        return item.UITags.Contains(tag);
    }
}
