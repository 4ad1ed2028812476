/*
 * Base for steps that need an initialized game context: OnStart runs OnStartInGameContext at once
 * if the active context is ready, and otherwise waits for the context-initialized event. Also
 * offers helpers that move the camera and toggle camera drag, map entity clicks, the back button
 * and the hard currency button.
 */
using UnityEngine;

public abstract class GameContextTutorialStep : TutorialStep
{
    public override void OnStart()
    {
        base.OnStart();

        if (GameSession.ActiveContext.Initialized)
        {
            OnStartInGameContext();
            return;
        }

        // The handler removes itself before running, so a later initialization does not start the
        // step a second time; OnLeave removes it too if the step leaves first.
        GameContext.OnGameContextInitialized += OnGameContextInitialized;
    }

    private void OnGameContextInitialized()
    {
        GameContext.OnGameContextInitialized -= OnGameContextInitialized;
        OnStartInGameContext();
    }

    protected virtual void OnStartInGameContext()
    {
    }

    protected void CenterCamera(Vector3 position, bool enableDragOnEnd)
    {
        var camera = GameSession.CameraManager.ActiveCamera;
        camera.AnimateToPosition(position, enableDragOnEnd);
    }

    protected void SetCameraDragActive(bool active)
    {
        if (active)
        {
            GameSession.CameraManager.EnableDrag();
        }
        else
        {
            GameSession.CameraManager.DisableDrag();
        }
    }

    protected void SetEntitiesClickable(bool clickable)
    {
        var mapView = GameSession.ActiveContext.MapManager.ActiveMapView;

        // Without an active map view there is nothing to toggle, so the call does nothing.
        if (mapView == null)
        {
            return;
        }

        mapView.Attractions.ForEach(x => x.Interactable = clickable);
        mapView.Entrance.Interactable = clickable;
        mapView.ManagementCenter.Interactable = clickable;
    }

    protected void SetBackButtonInteractable(bool interactable)
    {
        GameSession.UIManager.Closeables.HandleBackButton = interactable;
    }

    protected void SetHardCurrencyShopButtonInteractable(bool active)
    {
        GameSession.UIManager.PersistentUI.GetComponentInChildren<HardCurrencyUIView>(true).Interactable = active;
    }

    public override void OnLeave()
    {
        base.OnLeave();
        GameContext.OnGameContextInitialized -= OnGameContextInitialized;
    }
}
