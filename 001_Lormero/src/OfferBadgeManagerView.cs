using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Container of the offer badges; badges are created into it later, so they are looked up on read.
/// </summary>
public class OfferBadgeManagerView : MonoBehaviour
{
    public IEnumerable<BaseOfferBadge> Badges => GetComponentsInChildren<BaseOfferBadge>(true);
}
