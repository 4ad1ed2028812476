/*
 * Lists hard currency packs from a pool of product views that grows as needed. SetLoadingActive
 * swaps the loading indicator for the product list. A click on any view is forwarded through
 * OnClick as that product's id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop category of hard currency packs; clicks report the product id.
/// </summary>
public class HardCurrencyIAPCategory : MonoBehaviour, IShopCategory
{
    [SerializeField] private HardCurrencyIAPUIView hardCurrencyIAPPrefab;
    [SerializeField] private GameObject loadingContainer;
    [SerializeField] private Transform productsContainer;

    private readonly List<HardCurrencyIAPUIView> views = new List<HardCurrencyIAPUIView>();

    public event Action<string> OnClick;

    /// <summary>
    /// Views are reused across calls; surplus ones are hidden.
    /// </summary>
    public void Setup(IReadOnlyList<HardCurrencyIAPModel> products)
    {
        // Creates only the views missing beyond those already made: with 3 views and 5 products,
        // two are added, and a shorter list adds none. Each view is subscribed just once, when it
        // is created.
        for (int i = views.Count; i < products.Count; i++)
        {
            var view = Instantiate(hardCurrencyIAPPrefab, productsContainer);
            view.OnClick += RaiseOnClick;
            views.Add(view);
        }

        for (int i = 0; i < views.Count; i++)
        {
            if (i < products.Count)
            {
                views[i].Setup(products[i]);
            }

            // With 5 views and 2 products, views 2 to 4 keep their old product data but are
            // hidden.
            views[i].SetActive(i < products.Count);
        }
    }

    public void SetLoadingActive(bool active)
    {
        loadingContainer.SetActive(active);
        productsContainer.SetActive(!active);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    private void RaiseOnClick(HardCurrencyIAPModel product)
    {
        OnClick?.Invoke(product.Id);
    }
}
