/*
 * Builds the cloud-save model from the application user and the tracking-transparency model, and a
 * controller given two lazily created views, conflict and confirmation, in one container.
 */
using System;
using Lormero.Ads.Core;
using UnityEngine;

public class CloudSaveManager : IDisposable
{
    public readonly CloudSaveModel Model;

    private readonly CloudSaveController controller;

    public CloudSaveManager(PersistentUI persistentUI, IAppTrackingTransparencyModel att)
    {
        Model = new CloudSaveModel(ApplicationSession.User, att);

        controller = new CloudSaveController(Model, CloudSaveUIViewFactory.CreateLazy(persistentUI.CloudSaveConflictContainer), CloudSaveUIViewFactory.CreateConfirmationLazy(persistentUI.CloudSaveConflictContainer));
    }

    /// <summary>
    /// Releases in reverse construction order, so the controller goes before the model it uses.
    /// </summary>
    public void Dispose()
    {
        controller.Dispose();

        Model.Dispose();
    }
}
