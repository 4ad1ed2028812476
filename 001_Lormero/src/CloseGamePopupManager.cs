/*
 * Wires the close-game popup from the current session: a model over its closeables, and a
 * controller given a lazily created view in the persistent popups container plus the session's
 * sound effects. Dispose releases both.
 */
using System;

using UnityEngine;

public class CloseGamePopupManager : IDisposable
{
    private readonly CloseGameModel model;
    private readonly CloseGamePopupUIController controller;

    public CloseGamePopupManager()
    {
        model = new CloseGameModel(GameSession.Current.UIManager.Closeables);
        controller = new CloseGamePopupUIController(model, CloseGamePopupViewFactory.LazyCreateUI(GameSession.Current.UIManager.PersistentUI.PopupsContainer), GameSession.Current.AudioModel.SFX);
    }

    public void Dispose()
    {
        model.Dispose();
        controller.Dispose();
    }
}
