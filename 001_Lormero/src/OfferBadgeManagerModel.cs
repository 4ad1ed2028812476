/*
 * Collects the badge show and hide events of a fixed list of product offers into one OnBadgeChange
 * event, and looks up an offer's badge priority by its id. Handlers are attached in the
 * constructor and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class OfferBadgeManagerModel : IOfferBadgeManagerModel
{
    private readonly IReadOnlyList<IProductOffer> offers;

    public event Action OnBadgeChange;

    public bool IsAvailable { get; private set; }

    public OfferBadgeManagerModel(IReadOnlyList<IProductOffer> offers)
    {
        this.offers = offers;

        foreach (var offer in offers)
        {
            offer.OnBadgeShow += RaiseBadgeChange;
            offer.OnBadgeHide += RaiseBadgeChange;
        }
    }

    public int GetBadgePriority(OfferBadgeId id)
    {
        // First throws InvalidOperationException when no offer has the id; with duplicate ids, the
        // earliest offer in the list wins.
        return offers.First(x => x.Id == id).Priority;
    }

    private void RaiseBadgeChange()
    {
        OnBadgeChange?.Invoke();
    }

    public void Dispose()
    {
        foreach (var offer in offers)
        {
            offer.OnBadgeShow -= RaiseBadgeChange;
            offer.OnBadgeHide -= RaiseBadgeChange;
        }
    }
}
