/*
 * Binds one guest model to its view, mirroring the guest's position, state and grandstand seating
 * onto the view's transform, visibility and animation. The constructor subscribes to model and
 * view events and then applies the current state and position, so the view is correct before any
 * event fires. The model's OnDisposed runs Dispose, which unsubscribes from the model and disposes
 * the view and the animation controller.
 */
using System;
using UnityEngine;

/// <summary>Mediates between the guest model, view and animation logic.
/// </summary>
public class GuestController : IDisposable
{
    /// <summary>
    /// Passed to LookAt so the guest turns only about the vertical axis.
    /// </summary>
    private static readonly Vector3 up = Vector3.up;
    private readonly IGuestModel model = null;
    private readonly GuestView view = null;
    private readonly GuestAnimationController animationController = null;
    private readonly Transform viewTransform = null;

    public GuestController(IGuestModel model, GuestView view)
    {
        this.model = model;
        this.view = view;
        this.viewTransform = view.transform;

        view.Setup(model.Id);
        animationController = new GuestAnimationController(view);
        // Set from the view now and again on each OnMeshUpdate, since a new mesh can bring a new
        // Animation.
        animationController.SetAnimation(view.Animation);

        view.OnMeshUpdate += OnViewMeshUpdate;
        model.OnPositionChange += OnPositionSet;
        model.OnDisposed += Dispose;
        model.OnGrandstandSeatChange += OnGrandstandSeatChange;
        model.OnAttractionLeft += OnAttractionLeave;
        model.OnGuestStateChange += OnGuestStateChange;
        OnGuestStateChange(model.State);
        OnPositionSet(model.Position);
    }

    private void OnViewMeshUpdate()
    {
        animationController.SetAnimation(view.Animation);
    }

    private void OnGuestStateChange(GuestState state)
    {
        animationController.SetState(state);
    }

    private void OnPositionSet(Vector3 position)
    {
        // LookAt runs before the move and keeps the current height, so the guest turns toward the
        // new point on the horizontal plane and then jumps there.
        viewTransform.LookAt(new Vector3(position.x, viewTransform.position.y, position.z), up);
        viewTransform.position = position;
    }

    private void OnGrandstandSeatChange(IGrandstandSeat seat)
    {
        if (seat != null)
        {
            model.Position = seat.Position;
            // The seat's rotation is applied after the position so it replaces any facing set by
            // the move.
            viewTransform.rotation = seat.Rotation;
        }
        else
        {
            // A null seat hides the guest; OnAttractionLeave shows it again.
            view.SetActive(false);
        }
    }

    private void OnAttractionLeave()
    {
        view.SetActive(true);
    }

    public void Dispose()
    {
        model.OnPositionChange -= OnPositionSet;
        model.OnDisposed -= Dispose;
        model.OnGrandstandSeatChange -= OnGrandstandSeatChange;
        model.OnAttractionLeft -= OnAttractionLeave;
        model.OnGuestStateChange -= OnGuestStateChange;

        if (view != null)
        {
            view.Dispose();
        }

        animationController.Dispose();
    }
}
