/*
 * Sizes the visible queue line to the attraction's queue capacity and moves the queue end marker
 * along the waypoints. It recalculates on construction and on every queue upgrade until disposed.
 * Total queue length is capacity times spacing, and the visible part is that length as a fraction
 * of the view's line length.
 */
using UnityEngine;

public class QueueController : System.IDisposable
{
	private readonly MapAttractionModel model;
	private readonly QueueView view;

	public QueueController(MapAttractionModel model, QueueView view)
	{
		this.model = model;
		this.view = view;

		model.OnQueueUpgrade += OnCapacityUpgrade;

		// Applies the initial fill and end position right away instead of waiting for the first
		// upgrade.
		OnCapacityUpgrade();
	}

	private void OnCapacityUpgrade()
	{
		CalculateQueueFill();
		CalculateQueueEndPosition();
	}

	private void CalculateQueueFill()
	{
		// For example, capacity 10 with spacing 0.5 gives 5 units; on a line of length 20 that
		// sets the fill to 0.25.
		float capacity = model.QueueCapacity * model.QueueSpacing;
		// When the queue reaches or exceeds the drawn line, fill and end position are left as they
		// are.
		if (capacity >= view.Length)
			return;

		view.SetQueueFill(capacity / view.Length);
	}

	private void CalculateQueueEndPosition()
	{
		//Extend line for the guests!
		float capacity = model.QueueCapacity * model.QueueSpacing;
		if (capacity >= view.Length)
			return;
		QueueWaypointOffset wayPointOffset = model.GetOffsetInQueueByDistance(capacity);

		Vector3 current = view.Waypoints[wayPointOffset.WaypointIndex].Position;
		// The found waypoint must not be the last one, since the segment end is the following
		// waypoint.
		Vector3 next = view.Waypoints[wayPointOffset.WaypointIndex + 1].Position;
		// MoveTowards advances from the waypoint by the offset without passing the next waypoint.
		Vector3 newEndPosition = Vector3.MoveTowards(current, next, wayPointOffset.Offset);
		// The end marker's rotation points from the next waypoint back toward the current one.
		Quaternion rotation = Quaternion.LookRotation(current - next);

		view.SetQueueEnd(newEndPosition, rotation);
	}
	
	public void Dispose()
	{
		model.OnQueueUpgrade -= OnCapacityUpgrade;
	}
}
