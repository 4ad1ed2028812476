/*
 * Places attraction entities on randomly chosen free grandstand seats. Reserve only records an
 * entity, and Reposition draws a free seat for it, or does nothing when none is left. Clear
 * unseats each recorded entity with null and frees all seats. SetSeats replaces the seats and
 * places each recorded entity again, giving null once seats run out.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrandstandModel : IGrandstandModel
{
    private readonly List<IAttractionEntity> entities = new();
    private readonly List<int> availableSeats = new();

    private IGrandstandSeat[] seats;

    public void SetSeats(IGrandstandSeat[] seats)
    {
        this.seats = seats;
        ResetAvailableSeats();
        UpdatePositions();
    }

    /// <summary>
    /// The entity is not placed yet; a Reposition call must follow.
    /// </summary>
    public void Reserve(IAttractionEntity entity)
    {
        entities.Add(entity);
    }

    public void Reposition(IAttractionEntity entity)
    {
        if (availableSeats.Count > 0)
        {
            entity.OnGrandstandReposition(seats[PopRandomAvailableSeat()]);
        }
    }

    public void Clear()
    {
        foreach (var entity in entities)
        {
            entity.OnGrandstandReposition(null);
        }

        entities.Clear();
        ResetAvailableSeats();
    }

    private void UpdatePositions()
    {
        for (var i = 0; i < entities.Count; i++)
        {
            if (availableSeats.Count > 0)
            {
                entities[i].OnGrandstandReposition(seats[PopRandomAvailableSeat()]);
            }
            else
            {
                entities[i].OnGrandstandReposition(null);
            }
        }
    }

    private int PopRandomAvailableSeat()
    {
        // Draws from the free list and removes the entry, so a seat is never handed out twice
        // before a reset: free [0,1,2] with index 1 returns seat 1 and leaves [0,2].
        var index = Random.Range(0, availableSeats.Count);
        var value = availableSeats[index];
        availableSeats.RemoveAt(index);

        return value;
    }

    private void ResetAvailableSeats()
    {
        availableSeats.Clear();

        // Rebuilds the free list as every seat index 0 to Length - 1.
        for (var i = 0; i < seats.Length; i++)
        {
            availableSeats.Add(i);
        }
    }
}
