/*
 * Plays a feedback animation each time the model reports a built entity, and blocks screen input
 * while any of these animations is running. The model's OnEntityBuilt event starts
 * HandleEntityBuilt, and each animation reports back through OnAnimationEnd. The shared
 * runningAnimations set decides when the blocker is released. When the map view is destroyed,
 * Dispose runs: it stops listening and disposes the animations still in progress.
 */
using System.Collections.Generic;
using System.Linq;

public class AttractionBuildFeedbackController
{
    private readonly UICameraMovement camera;
    private readonly ICoroutineRunner coroutineRunner;
    private readonly ManagementCenterModel model;
    private readonly MapView mapView;
    private readonly FullscreenRaycastBlocker raycastBlocker;
    /// <summary>
    /// Animations still playing. The raycast blocker is enabled on each build and is disabled only
    /// when this set becomes empty, so overlapping builds keep input blocked until the last one
    /// ends.
    /// </summary>
    private readonly HashSet<BuildFeedbackAnimation> runningAnimations = new HashSet<BuildFeedbackAnimation>();

    public AttractionBuildFeedbackController(ManagementCenterModel model, MapView mapView, CameraDrag camera, ICoroutineRunner coroutineRunner, FullscreenRaycastBlocker raycastBlocker)
    {
        this.model = model;
        this.mapView = mapView;
        this.raycastBlocker = raycastBlocker;
        this.coroutineRunner = coroutineRunner;
        this.camera = new UICameraMovement(camera);

        this.model.OnEntityBuilt += HandleEntityBuilt;
        this.mapView.OnDestroyed += Dispose;
    }

    private void HandleEntityBuilt(WorkstationId id)
    {
        // First throws if no attraction view carries the built id, so each built id needs a
        // matching view on the map.
        MapAttractionView currentView = mapView.Attractions.First(x => x.WorkstationId == id);
        BuildFeedbackAnimation animation = new BuildFeedbackAnimation(model.UnlockableEntities.First(x => x.Id == currentView.WorkstationId), currentView, coroutineRunner, camera);
        runningAnimations.Add(animation);
        animation.OnAnimationEnd += HandleAnimationEnd;
        raycastBlocker.Enable(true);
        animation.Start();
    }

    private void HandleAnimationEnd(BuildFeedbackAnimation animation)
    {
        animation.OnAnimationEnd -= HandleAnimationEnd;
        runningAnimations.Remove(animation);

        if (runningAnimations.Count == 0)
        {
            raycastBlocker.Disable();
        }
    }

    private void Dispose()
    {
        model.OnEntityBuilt -= HandleEntityBuilt;

        foreach (BuildFeedbackAnimation animation in runningAnimations)
        {
            animation.Dispose();
        }

        runningAnimations.Clear();

        if (mapView != null)
        {
            mapView.OnDestroyed -= Dispose;
        }
    }
}
