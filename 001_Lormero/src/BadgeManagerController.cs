/*
 * Keeps the badges of an offer view ordered by priorities read from a model. HandleBadgeChange
 * runs once in the constructor and again on every OnBadgeChange event. Each badge's priority is
 * fetched from the model only the first time that badge is seen, then cached. Each pass applies
 * the cached priorities to the badges in ascending order. Dispose unsubscribes from the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class BadgeManagerController : IDisposable
{
    private readonly IOfferBadgeManagerModel model;
    private readonly OfferBadgeManagerView view;
    /// <summary>
    /// Cache of badge to priority; entries are added but never removed or updated.
    /// </summary>
    private readonly Dictionary<BaseOfferBadge, int> badgesPriorities = new Dictionary<BaseOfferBadge, int>(4);

    public BadgeManagerController(IOfferBadgeManagerModel model, OfferBadgeManagerView view)
    {
        this.model = model;
        this.view = view;

        AddListeners();
        HandleBadgeChange();
    }

    private void AddListeners()
    {
        model.OnBadgeChange += HandleBadgeChange;
    }

    private void RemoveListeners()
    {
        model.OnBadgeChange -= HandleBadgeChange;
    }

    private void HandleBadgeChange()
    {
        foreach (var badge in view.Badges)
        {
            // Only badges not yet cached query the model, so a later change of a known badge's
            // priority in the model is not picked up here.
            if (!badgesPriorities.ContainsKey(badge))
            {
                badgesPriorities.Add(badge, model.GetBadgePriority(badge.Id));
            }
        }

        // Ascending by priority: with cached priorities 3 and 1, the badge with 1 gets
        // SetBadgePriority first, then the one with 3.
        foreach (var pair in badgesPriorities.OrderBy(x => x.Value))
        {
            pair.Key.SetBadgePriority(pair.Value);
        }
    }

    public void Dispose()
    {
        RemoveListeners();
    }
}
