/*
 * When the grandstand's mesh is swapped, finds the seating view on the new mesh and initializes
 * it; Seatings stays null if the mesh has none.
 */
using UnityEngine;

public class GrandstandView : BaseMeshReplaceable
{
    public SeatingsView Seatings { get; private set; }

    protected override void HandleMeshChange(GameObject mesh)
    {
        Seatings = mesh.GetComponent<SeatingsView>();
        if (Seatings != null)
        {
            Seatings.Initialize();
        }
    }
}
