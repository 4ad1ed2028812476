/*
 * Entrance queue of guests that is also a line, with slot booking and a timer pivot.
 */
using UnityEngine;

public interface IEntranceQueueModel : IQueueModel<IGuestModel>, ILineModel
{
    Transform TimerPivot { get; set; }
    public bool IsBuilt { get; set; }
    void BookSlot();
    void UnbookSlot();
}
