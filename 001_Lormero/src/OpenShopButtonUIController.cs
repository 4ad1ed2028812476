using System;
using UnityEngine;

public class OpenShopButtonUIController : IDisposable
{
    private readonly OpenShopButton view = null;
    private readonly DefaultStoreListener model = null;

    /// <summary>
    /// Only the model is kept; the view argument is not stored and nothing is subscribed.
    /// </summary>
    public OpenShopButtonUIController(DefaultStoreListener model, OpenShopButton view)
    {
        this.model = model;
    }

    private void OpenShopUI()
    {
        model.Interact();
    }

    public void Dispose()
    {
        
    }
}
