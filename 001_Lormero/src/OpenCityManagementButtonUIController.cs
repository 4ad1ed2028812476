/*
 * Connects the city management button to the model. A click calls OpenCityManagement. The button's
 * notification mirrors NewMapAvailable. Dispose removes both subscriptions.
 */
using System;

public class OpenCityManagementButtonUIController : IDisposable
{
    private readonly ManagementCenterModel model;
    private readonly OpenCityManagementButton view;

    public OpenCityManagementButtonUIController(ManagementCenterModel model, OpenCityManagementButton view)
    {
        this.model = model;
        this.view = view;

        this.model.OnNewMapAvailable += OnNewMapAvailable;
        this.view.OnClick += OpenCityManagementUI;

        // Applies the current availability at once; later changes arrive through
        // OnNewMapAvailable.
        OnNewMapAvailable(model.NewMapAvailable);
    }

    private void OpenCityManagementUI()
    {
        model.OpenCityManagement();
    }

    private void OnNewMapAvailable(bool available)
    {
        view.SetNotificationActive(available);
    }

    public void Dispose()
    {
        model.OnNewMapAvailable -= OnNewMapAvailable;
        view.OnClick -= OpenCityManagementUI;
    }
}
