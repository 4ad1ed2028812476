/*
 * Moves the camera to stored interest points for UI screens and back. FocusCamera records the
 * point and the rig's position, RestoreCamera re-enables drag and moves to the point's centered
 * variant, and RestoreLastPosition animates back over 0.3 s. RestoreCamera needs an earlier
 * FocusCamera with a UI point, since ToCentered throws otherwise.
 */
using UnityEngine;

public class UICameraMovement
{
    private readonly CameraDrag camera;
    private InterestPoint interestPoint;
    private Vector3 lastPosition;

    public UICameraMovement(CameraDrag camera)
    {
        this.camera = camera;
    }

    public void FocusCamera(InterestPoint ip)
    {
        interestPoint = ip;
        lastPosition = camera.transform.position;
        camera.FocusOnInterestPoint(MapSettings.Load(GameContext.Current.Id).CameraPositions.GetByInterestPoint(ip));
    }

    public void RestoreCamera()
    {
        camera.StopAnimating();
        camera.FocusOnInterestPoint(MapSettings.Load(GameContext.Current.Id).CameraPositions.GetByInterestPoint(interestPoint.ToCentered()));
    }

    public void RestoreLastPosition()
    {
        camera.AnimateToPosition(lastPosition, duration:0.3f);
    }
}
