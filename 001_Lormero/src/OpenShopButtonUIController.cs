/*
 * Forwards each click on the shop button to the store listener's Interact and removes the click
 * handler on Dispose.
 */
using System;
using UnityEngine;

public class OpenShopButtonUIController : IDisposable
{
    private readonly OpenShopButton view = null;
    private readonly DefaultStoreListener model = null;

    public OpenShopButtonUIController(DefaultStoreListener model, OpenShopButton view)
    {
        this.model = model;
        this.view = view;
        view.OnClick += OpenShopUI;
    }

    private void OpenShopUI()
    {
        model.Interact();
    }

    public void Dispose()
    {
        view.OnClick -= OpenShopUI;
    }
}
