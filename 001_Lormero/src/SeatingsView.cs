/*
 * Collects the grandstand seats below this object when Initialize is called; Seats stays null
 * until then.
 */
using UnityEngine;

public class SeatingsView : MonoBehaviour
{
    public GrandstandSeat[] Seats { get; private set; }

    public void Initialize()
    {
        Seats = GetComponentsInChildren<GrandstandSeat>();
    }
}
