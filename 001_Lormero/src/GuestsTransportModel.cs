/*
 * Spawns a set number of express guests at random points between two disembark positions, paced by
 * a coroutine, and raises OnSpawnComplete once the loop ends. SetDisembarkPoints must be called
 * before SpawnGuests, because until then both points are Vector3.zero and every guest lands at the
 * origin.
 */
using System;
using System.Collections;

using UnityEngine;

public class GuestsTransportModel : IDisposable
{
	private const int GUEST_SPAWN_BURST_SIZE = 3;

	public event Action OnSpawnComplete;

	private readonly UniqueCoroutine coroutine;
	private readonly int guestSpawnCount;
	private readonly WaitForSeconds guestGenerationDelay = new WaitForSeconds(0.5f);
	private readonly IGuestGeneratorModel guestGenerator;
	private readonly IRandomProvider random;

	private Vector3 disembarkPositionMin;
	private Vector3 disembarkPositionMax;

	public GuestsTransportModel(int guestCount, ICoroutineRunner runner, IGuestGeneratorModel guestGenerator, IRandomProvider random)
	{
		this.random = random;
		guestSpawnCount = guestCount;
		this.guestGenerator = guestGenerator;
		coroutine = new UniqueCoroutine(runner);
	}

	public void SetDisembarkPoints(Vector3 disembarkPositionMin, Vector3 disembarkPositionMax)
	{
		this.disembarkPositionMin = disembarkPositionMin;
		this.disembarkPositionMax = disembarkPositionMax;
	}

	public void SpawnGuests()
	{
		coroutine.Start(SpawnGuestsRoutine());
	}

	private IEnumerator SpawnGuestsRoutine()
	{
		for (var guestIndex = 0; guestIndex < guestSpawnCount; guestIndex++)
		{
			guestGenerator.SpawnExpressGuest(GuestInitializeState.Entrance, random.Range(disembarkPositionMin, disembarkPositionMax));
			// The pause follows indices 0, 3, 6 and so on. With 7 guests, guest 0 spawns alone,
			// then guests 1 to 3, then guests 4 to 6, and each group is followed by a half-second
			// wait. With a count of 0 the loop is skipped and OnSpawnComplete fires at once.
			if (guestIndex % GUEST_SPAWN_BURST_SIZE == 0)
			{
				yield return guestGenerationDelay;
			}
		}
		OnSpawnComplete?.Invoke();
	}

	public void Dispose()
	{
		coroutine.Stop();
	}
}
