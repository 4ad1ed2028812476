/*
 * Serves hard-currency sprites from an inspector-filled array; GetAll returns a new array copy.
 */
using System;
using System.Linq;

using UnityEngine;

public class HardCurrencySpriteDatabase : ResourcesDatabase<HardCurrencySpriteDatabase>
{
    [SerializeField]
    private Sprite[] database;

    public Sprite[] GetAll()
    {
        return database.ToArray();
    }

    /// <summary>
    /// Uses the last threshold not above amount, clamped to the array: 30 gives index 1, 10 gives
    /// 0, and -5 gives -1, which is clamped to 0.
    /// </summary>
    public Sprite GetByAmount(int amount)
    {
        int index = Mathf.Clamp(
            Array.FindLastIndex(new int[] { 0, 25 }, x => x <= amount),
            0,
            database.Length - 1
        );

        return database[index];
    }
}
