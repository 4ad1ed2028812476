using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI that registers its tags with the session's UITagManager while it exists.
/// </summary>
public abstract class BaseTaggedUI : MonoBehaviour, ITaggedUI
{
    [SerializeField] private string[] tags = new string[0];

    private HashSet<string> uiTags;

    public virtual HashSet<string> UITags => uiTags ?? (uiTags = new HashSet<string>(tags));

    protected virtual void Awake()
    {
        // UI without tags, such as every CloseableUI, is left out of the tag manager.
        if (UITags != null)
        {
            this.SubscribeSelf();
        }
    }

    protected virtual void OnDestroy()
    {
        this.UnsubscribeSelf();
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
