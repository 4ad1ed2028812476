/*
 * Shop category of currency exchanges. Setup grows a pool of views, fills the views that have a
 * product and hides the rest. A click on a view is reported as the exchange's id. While loading,
 * the loading container replaces the product list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop category of currency exchanges; clicks report the exchange id.
/// </summary>
public class CurrencyExchangeCategory : MonoBehaviour, IShopCategory
{
    [SerializeField] private CurrencyExchangeUIView currencyExchangePrefab;
    [SerializeField] private GameObject loadingContainer;
    [SerializeField] private Transform productsContainer;

    private readonly List<CurrencyExchangeUIView> views = new List<CurrencyExchangeUIView>();

    public event Action<int> OnClick;

    public void Setup(IReadOnlyList<CurrencyExchangeViewModel> products)
    {
        // The pool only grows, so each view subscribes to its click once.
        for (int i = views.Count; i < products.Count; i++)
        {
            var view = Instantiate(currencyExchangePrefab, productsContainer);
            view.OnClick += RaiseOnClick;
            views.Add(view);
        }

        for (int i = 0; i < views.Count; i++)
        {
            if (i < products.Count)
            {
                views[i].Setup(products[i]);
            }

            // Views past the product count stay pooled but hidden, so an empty list hides every
            // view.
            views[i].SetActive(i < products.Count);
        }
    }

    public void SetLoadingActive(bool active)
    {
        loadingContainer.SetActive(active);
        // The loading indicator and the product list are always in opposite states.
        productsContainer.SetActive(!active);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    private void RaiseOnClick(CurrencyExchangeViewModel product)
    {
        // Listeners get only the exchange id, not the view model.
        OnClick?.Invoke(product.Id);
    }
}
