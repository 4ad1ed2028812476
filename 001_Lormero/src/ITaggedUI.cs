/*
 * UI element carrying a set of string tags and an active toggle.
 */
using System.Collections.Generic;

public interface ITaggedUI {
    HashSet<string> UITags { get; }

    void SetActive(bool active);
}
