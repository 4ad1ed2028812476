/*
 * Empty abstract ScriptableObject base, generic over a UnityEngine.Object entry type.
 */
using UnityEngine;

public abstract class GenericDatabase<TEntry> : ScriptableObject where TEntry : Object
{
}
