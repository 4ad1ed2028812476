/*
 * Entity that moves through an attraction: it leaves the entrance by one position or the
 * attraction along a path, and it handles round start, entry and grandstand seating.
 */
using UnityEngine;

public interface IAttractionEntity
{
    void LeaveEntrance(Vector3 exitPosition);
    void LeaveAttraction(Vector3[] exitPath);
    void OnAttractionRoundStart(IMapAttractionModel attraction);
    void OnEnterAttraction();
    void OnGrandstandReposition(IGrandstandSeat seat);
}
