/// <summary>
/// Tutorial pointer placed by moving its transform to a world position.
/// </summary>
public class TutorialWorldSpacePointer : TutorialPointer
{
    public void PlacePointer(UnityEngine.Vector3 position)
    {
        transform.position = position;
    }
}
